/*
 * Converts between screen and world space through the camera named by cameraName, or Camera.main
 * when none has that name, and derives the world-space edges and size of the visible screen.
 */
using UnityEngine;

public static class GetScreen
{
	static string cameraName = "GUI Camera";

	public static Vector3 ScreenToWorldPoint(Vector3 point)
	{
		Camera camera = Camera.main;
		// Each call scans every camera, and if several share the name, the last one found is used.
		for (int i = 0; i < Camera.allCamerasCount; i++)
		{
			if (Camera.allCameras[i].name == cameraName)
			{
				camera = Camera.allCameras[i];
			}
		}

		return camera.ScreenToWorldPoint(point);
	}

	public static Vector2 WorldToScreenPoint(Vector3 point)
	{
		Camera camera = Camera.main;
		for (int i = 0; i < Camera.allCamerasCount; i++)
		{
			if (Camera.allCameras[i].name == cameraName)
			{
				camera = Camera.allCameras[i];
			}
		}
		
		return camera.WorldToScreenPoint(point);
	}

	/// <summary>
	/// Left and bottom come from the screen's origin, and right and top from its top-right corner,
	/// so width and height are their differences.
	/// </summary>
	public static float left 
	{
		get 		{ return ScreenToWorldPoint(new Vector3(0, 0, 0)).x; }
	}
	public static float right 
	{
		get 		{ return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x; }
	}
	public static float bottom 
	{
		get 		{ return ScreenToWorldPoint(new Vector3(0, 0, 0)).y; }
	}
	public static float top 
	{
		get 		{ return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).y; }
	}

	public static float width 
	{
		get		{ return right - left; }
	}
	public static float height 
	{
		get		{ return top - bottom; }
	}
}
