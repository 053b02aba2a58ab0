// Stand-in for NGUI 2.x's UITexture: holds the texture it shows and its colour.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}
