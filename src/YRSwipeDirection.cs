/// <summary>
/// Eight-way swipe, clockwise from north; NONE is 0, the value of no swipe.
/// </summary>
public enum YRSwipeDirection
{
	NONE = 0,
	N,
	NE,
	E,
	SE,
	S,
	SW,
	W,
	NW
}
