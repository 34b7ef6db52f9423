using UnityEngine;

public class FieldAssistant : MonoBehaviour {

	public static FieldAssistant main;

	public int width = 9;
	public int height = 9;

	public Field field;

	void Awake() {
		main = this;
	}

	/// <summary>
	/// Puts each slot of the scene at its x, y, then lets each wall of the scene register itself.
	/// </summary>
	public void CreateField() {
		field = new Field(width, height);

		foreach (Slot slot in FindObjectsOfType<Slot>()) {
			field.slots[slot.x, slot.y] = slot;
		}
		foreach (Wall wall in FindObjectsOfType<Wall>()) {
			wall.Initialize();
		}
	}

	public Slot GetSlot(int x, int y) {
		return field.slots[x, y];
	}

	public Slot GetNearSlot(int x, int y, Side side) {
		switch (side) {
			case Side.Top:		return GetSlot(x, y + 1);
			case Side.Bottom:	return GetSlot(x, y - 1);
			case Side.Right:	return GetSlot(x + 1, y);
			default:			return GetSlot(x - 1, y);
		}
	}

}
