// Stand-in for the Facebook Unity SDK 6.x's Facebook.HttpMethod (the sign-in service's Graph API verbs).
namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		DELETE
	}
}
