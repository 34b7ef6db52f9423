/*
 * A grid cell at x, y that keeps the sides where walls stand.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slot : MonoBehaviour {

	public int x;
	public int y;

	public List<Side> walls = new List<Side>();

	public void SetWall(Side side) {
		walls.Add(side);
	}

}
