/*
 * Contract exposing a touch direction and separate up, down, left and right values.
 */
using UnityEngine;

public interface IYRTouchInputManager {
	Vector2 GetDirection();
	float GetDownValue();
	float GetUpValue();
	float GetLeftValue();
	float GetRightValue();
}
