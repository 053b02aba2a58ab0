/*
 * Enum with two placement values, TOP and BOTTOM.
 */
using UnityEngine;

public enum iAdGravity {
	TOP,
	BOTTOM
}
