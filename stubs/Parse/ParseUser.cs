// Stand-in for the Parse SDK's ParseUser (the backend's signed-in user): a plain service with no user signed
// in, so CurrentUser is always null.
namespace Parse
{
	public class ParseUser : ParseObject
	{
		ParseUser()
			: base("_User")
		{
		}

		public static ParseUser CurrentUser
		{
			get { return null; }
		}

		public static void LogOut()
		{
		}
	}
}
