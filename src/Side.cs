/// <summary>
/// Four neighbour directions; GetNearSlot takes Top as y + 1 and Right as x + 1.
/// </summary>
public enum Side {
	Top,
	Bottom,
	Right,
	Left
}
