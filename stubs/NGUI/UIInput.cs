// Stand-in for NGUI 2.x's UIInput: holds the text typed into it.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}
}
