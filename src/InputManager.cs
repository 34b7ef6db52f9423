/*
 * Reads the first touch each frame and sends its phase both to components hit by a 2D raycast and
 * to those in a focus list, while tracking the touch's world position and how far it moved since
 * the previous frame. Awake publishes the instance, and Init must create the focus list before
 * Process runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour {

	public static InputManager Instance;
	public LayerMask touchInputMask;

	private List<InputBase> focused;

	private Vector2 touchPosition;
	private Vector2 prevTouchPosition;
	private Vector2 deltaPosition;

	private bool lockTouchListener = false;

	void Awake() {
		Instance = this;
	}

	public void Init () {
		focused = new List<InputBase>();

		lockTouchListener = false;

		touchPosition = new Vector2();
		prevTouchPosition = new Vector2();
		deltaPosition = new Vector2();
	}

	public void Release () {
		focused.Clear();

		lockTouchListener = false;
	}

	public void LockListener(bool _lock) {
		lockTouchListener = _lock;
	}

	public bool IsListenerLocked() {
		return lockTouchListener;
	}

	public Vector2 GetTouchPosition() {
		return touchPosition;
	}

	public Vector2 GetDeltaPosition() {
		return deltaPosition;
	}

	public bool HasFocusedObjects()
	{
		return focused.Count > 0;
	}
	
	public void SetFocus(InputBase _focus)
	{
		focused.Add(_focus);
	}

	public void RemoveFocus(InputBase _focus)
	{
		focused.Remove(_focus);
	}

	public void ClearFocus()
	{
		focused.Clear();
	}


	private void CheckTouch (TouchPhase phase, Vector3 position)
	{
		Vector3 target = Camera.main.ScreenToWorldPoint(position);
		
		// A zero direction makes the cast act as a point query at the touch; hits are tried in
		// order until one handler returns true.
		foreach (RaycastHit2D hit in Physics2D.RaycastAll(target, Vector2.zero, 20, touchInputMask)) {
			if (hit.collider != null) {

				GameObject item = hit.transform.gameObject;
				
				InputBase input = item.GetComponent<InputBase>();


				if (input && Touch(input, phase, hit.point)) {
					break;
				}
			}
		}
	}

	private bool Touch(InputBase input, TouchPhase phase, Vector2 point, bool focus = false) {

		bool ret = false;

		// Matching the focus flag sends touches to focused components only from FocusedItems and
		// to unfocused ones only from the raycast.
		if (input != null && input.IsFocused() == focus) {
			if (phase == TouchPhase.Began) {
				ret = input.OnTouchDown(point);
			}
			
			if (phase == TouchPhase.Ended) {
				ret = input.OnTouchUp(point);
			}
			
			if (phase == TouchPhase.Moved || phase == TouchPhase.Stationary) {
				ret = input.OnTouchMove(point);
			}					
			
			if (phase == TouchPhase.Canceled) {
				ret = input.OnTouchExit(point);
			}					
		}

		return ret;
	}

	private void FocusedItems() {
		
		TouchPhase phase = TouchPhase.Began;
		Vector3 position = new Vector3();
		
		if (Input.touchCount > 0) {
			UnityEngine.Touch touch = Input.GetTouch(0);
			phase = touch.phase;
			position = touch.position;
		}
		
		position = Camera.main.ScreenToWorldPoint(position);
		
		// With no touch the phase stays Began, so nothing is sent; Began is skipped because new
		// presses go through the raycast. Walking backwards lets a handler call RemoveFocus on
		// itself without skipping the next item.
		if (phase != TouchPhase.Began) {
			for (int i = focused.Count - 1; i >= 0; --i) {
				InputBase input = focused[i];
				Touch(input, phase, position, true);
			}
		}
	}

	public void Process() {

		prevTouchPosition = touchPosition;

		// While the listener is locked, touchPosition and deltaPosition keep their last values.
		if (lockTouchListener) return;

		FocusedItems();

		if (Input.touchCount > 0) {

			UnityEngine.Touch touch = Input.GetTouch (0);

			CheckTouch(touch.phase, touch.position);
			touchPosition = Camera.main.ScreenToWorldPoint(touch.position);

			// A new press resets the previous position, so its delta is zero; moving from (1, 2)
			// to (1.5, 2) on the next frame then gives a delta of (0.5, 0).
			if (touch.phase == TouchPhase.Began)
				prevTouchPosition = touchPosition;

		}

		deltaPosition = touchPosition - prevTouchPosition;
	}
	
}
