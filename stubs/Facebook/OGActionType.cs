// Stand-in for the Facebook Unity SDK 6.x's Facebook.OGActionType (the kinds of Open Graph app request).
namespace Facebook
{
	public enum OGActionType
	{
		Send,
		AskFor
	}
}
