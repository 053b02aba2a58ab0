// Stand-in for NGUI 2.x's UISlicedSprite: a sprite with a border (left, bottom, right, top in x, y, z, w).
using UnityEngine;

public class UISlicedSprite : UISprite
{
	public Vector4 border { get; set; }
}
