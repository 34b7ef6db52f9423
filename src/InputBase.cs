/*
 * Base for touchable components: each handler returns true to consume the touch, and focus decides
 * whether InputManager reaches it by raycast or through its focus list.
 */
using UnityEngine;

public class InputBase : MonoBehaviour {

	protected bool focus;

	public bool IsFocused() {
		return focus;
	}

	public virtual bool OnTouchDown(Vector2 point) {
		return false;
	}

	public virtual bool OnTouchUp(Vector2 point) {
		return false;
	}

	public virtual bool OnTouchMove(Vector2 point) {
		return false;
	}

	public virtual bool OnTouchExit(Vector2 point) {
		return false;
	}

}
