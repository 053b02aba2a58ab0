/*
 * A single input channel holding a float value; it reads as up at exactly 0 and down when
 * positive.
 */
using UnityEngine;

public class YRInput
{
	protected float __value;
	
	public YRInput()
	{
		this.value = 0;
	}

	virtual public bool isUp
	{
		get{ return value == 0; }
	}
	
	virtual public bool isDown
	{
		// A negative value counts as neither up nor down.
		get{ return value > 0; }
	}

	virtual public float value
	{
		get { return __value; }
		set { __value = value; }
	}

	public void Reset()
	{
		this.value = 0;
	}
}
