// Stand-in for NGUI 2.x's UILabel: holds its text, font and colour.
using UnityEngine;

public class UILabel : UIWidget
{
	public UIFont font;

	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}

	/// <summary>
	/// The printed size in font units: one line is 1 high. With no font metrics here, every
	/// character counts as half as wide as a line is high.
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			if (string.IsNullOrEmpty(mText)) return new Vector2(0f, 1f);
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines) if (line.Length > longest) longest = line.Length;
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}
