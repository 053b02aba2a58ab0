/*
 * An analog input whose value is clamped to 0..1 and that counts as pressed once it reaches the
 * dead zone, 0.01 by default.
 */
using UnityEngine;

public class YRAnalogicInput : YRInput
{
	public YRAnalogicInput() : this(0.01f)
	{
	}

	public YRAnalogicInput(float deadZone)
	{
		this.deadZone = deadZone;
	}

	public float deadZone{get;set;}

	override public bool isUp
	{
		get{ return value < deadZone; }
	}
		
	override public bool isDown
	{
		// isUp and isDown are exact complements; at value = deadZone the input is down.
		get{ return value >= deadZone; }
	}

	override public float value
	{
		get { return __value; }
		// Clamp01 keeps the value in 0..1: setting 1.4 stores 1 and setting -0.2 stores 0.
		set { __value = Mathf.Clamp01(value); }
	}
}
