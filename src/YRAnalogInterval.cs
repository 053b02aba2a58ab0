/*
 * Maps a value linearly onto a float range, so min gives 0 and max gives 1; an empty or reversed
 * range falls back to 0..1.
 */
using UnityEngine;

public class YRAnalogInterval
{
	public float minValue;
	public float maxValue;
	
	public YRAnalogInterval(float min, float max)
	{
		if(max <= min)
		{
			Debug.LogError("[YRInterval] - Invalid interval");
			min = 0.0f;
			max = 1.0f;
		}
		
		this.minValue = min;
		this.maxValue = max;
	}
	
	public float GetLinearValue(float value)
	{
		float result = (value - minValue) / (maxValue - minValue);

		return result;
	}
}
