/*
 * Places a wall between two neighbouring field slots, above the slot when h is set and to its
 * right otherwise, and marks the shared side on both slots; it destroys itself if either slot is
 * empty.
 */
using UnityEngine;


[ExecuteInEditMode]
public class Wall : MonoBehaviour {

	public bool h;
	public int x = 4;
	public int y = 3;

	public void Initialize () {

		if (h) {
			if ( FieldAssistant.main.field.slots[x,y] && FieldAssistant.main.field.slots[x,y+1] ) {
				FieldAssistant.main.GetNearSlot(x, y, Side.Top).SetWall (Side.Bottom);
				FieldAssistant.main.GetSlot(x, y).SetWall (Side.Top);
			} else {
				Destroy(gameObject);
			}
		}

		if (!h) {
			if ( FieldAssistant.main.field.slots[x,y] && FieldAssistant.main.field.slots[x+1,y] ) {
				FieldAssistant.main.GetNearSlot(x, y, Side.Right).SetWall (Side.Left);
				FieldAssistant.main.GetSlot(x, y).SetWall (Side.Right);
			} else {
				Destroy(gameObject);
			}
		}

	}

}
