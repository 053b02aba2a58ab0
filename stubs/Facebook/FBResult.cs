// Stand-in for the Facebook Unity SDK 6.x's FBResult (the sign-in service's answer): its JSON text and its
// error, null when the call succeeded.
public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }

	public string Error { get; private set; }
}
