using System.Globalization;
using UnityEngine;

/// <summary>
/// Colours written as hexadecimal text, "RRGGBB" or "RRGGBBAA" (as YRSun keeps its colour, "FFFFFFFF").
/// </summary>
public static class ColorTool
{
	/// <summary>
	/// "RRGGBB" is opaque: "FF8000" gives orange with alpha 1.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) : (byte)255;
		return new Color32(r, g, b, a);
	}

	/// <summary>
	/// Always "RRGGBBAA", in upper case.
	/// </summary>
	public static string ColorToHex(Color color)
	{
		Color32 color32 = color;
		return color32.r.ToString("X2") + color32.g.ToString("X2") + color32.b.ToString("X2") + color32.a.ToString("X2");
	}
}
