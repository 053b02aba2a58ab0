/*
 * Holds the lighting settings of one sky setup: skybox id, sun and shadow strength, wave
 * saturation, foam offset, sun color and sun rotation. The values are fixed at construction and
 * are only read back through getters.
 */
using UnityEngine;

public class YRSkybox
{

	protected int __idSkybox ;
	protected float __sunPower ;
	protected float __shadowPower ;
	protected float __waveSaturation ;
	protected float __offsetFoam ;
	protected Color __sunColor ;
	protected Vector3 __sunRotation ;

	
	/// <summary>
	/// Arguments are stored as given, with no range checks. Sun power comes before shadow power in
	/// the parameter list.
	/// </summary>
	public YRSkybox(int _idSkybox, float _sunPower, float _shadowPower, float _waveSaturation, float _offsetFoam, Color _sunColor, Vector3 _sunRotation)
	{
		__idSkybox = _idSkybox;
		__waveSaturation = _waveSaturation;
		__shadowPower = _shadowPower;
		__sunPower = _sunPower;
		__offsetFoam = _offsetFoam;
		__sunColor = _sunColor;
		__sunRotation = _sunRotation;
	}


	public int getIdSkybox()
	{
		return __idSkybox;

	}
	public float getSunPower()
	{
		return __sunPower;

	}

	public float getShadowPower()
	{
		return __shadowPower ;
	}

	public float getWaveSaturation()
	{
		return __waveSaturation;
	}
	public float getOffsetFoam()
	{
		return __offsetFoam;
	}
	public Color getSunColor()
	{
		return __sunColor;
	}
	public Vector3 getSunRotation()
	{
		return __sunRotation;
	}


}
