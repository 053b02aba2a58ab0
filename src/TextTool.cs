/// <summary>
/// Text helpers for the strings shown to the player.
/// </summary>
public static class TextTool
{
	/// <summary>
	/// The text with its first letter in upper case, the rest as it is: "forward spin" gives "Forward spin".
	/// </summary>
	public static string UpFirst(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		return char.ToUpperInvariant(text[0]) + text.Substring(1);
	}
}
