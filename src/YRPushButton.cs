/*
 * A two-state button whose value snaps to 0 or 1.
 */
using UnityEngine;

public class YRPushButton : YRInput
{

	public YRPushButton (): base()
	{
	}
	
	override public bool isUp
	{
		// isUp is true at 1 and isDown at 0.
		get{ return value >= 1;}
	}
	
	override public bool isDown
	{
		get{ return value < 1;}
	}
	
	override public float value
	{
		get{ return base.value; }
		// Only 1 or more stores 1: 0.99 stores 0.
		set { base.value = value >= 1.0f ? 1.0f : 0f; }
	}

}
