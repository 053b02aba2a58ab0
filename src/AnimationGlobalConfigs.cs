/*
 * Holds three animation tuning values on a component and round-trips them through JSON, using keys
 * spelled exactly like the fields, so ToJson output fed back to InitFromJson restores them.
 */
using UnityEngine;

public class AnimationGlobalConfigs : GlobalConfigSection 
{
	/// <summary>
	/// Range only bounds the Inspector slider; values read by InitFromJson are not clamped to it.
	/// </summary>
	[Range(0.0f,1.0f)]
	public float verticalFactorToUpAnim = 0.5f;

	[Range(-1.0f,-0.0f)]
	public float verticalFactorToDownAnim = -0.5f;
	
	[Range(0.5f, 3.0f)]
	public float receptionAnimSpeed = 2.0f;

	public override JSONObject ToJson()
	{
		JSONObject o = new JSONObject();
		o.AddField("verticalFactorToUpAnim", verticalFactorToUpAnim);
		o.AddField("verticalFactorToDownAnim", verticalFactorToDownAnim);
		o.AddField("receptionAnimSpeed", receptionAnimSpeed);
		return o;
	}

	public override void InitFromJson(JSONObject json)
	{
		json.GetField(ref verticalFactorToUpAnim, "verticalFactorToUpAnim");
		json.GetField(ref verticalFactorToDownAnim, "verticalFactorToDownAnim");
		json.GetField(ref receptionAnimSpeed, "receptionAnimSpeed");
	}
}
