/// <summary>
/// A width-by-height grid of slots indexed [x, y], each cell starting null.
/// </summary>
public class Field {

	public Slot[,] slots;

	public Field(int width, int height) {
		slots = new Slot[width, height];
	}

}
