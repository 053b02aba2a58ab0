// Stand-in for LeanTween's LeanTweenType: the easing curves the game names (linear is the default).
public enum LeanTweenType
{
	linear,
	easeInOutQuad,
	easeInOutCubic
}
