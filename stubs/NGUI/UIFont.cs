// Stand-in for NGUI 2.x's UIFont: a font asset that labels refer to; it has no glyphs here.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
