/*
 * Keeps ten gliding-speed tuning values on a component and converts them to and from a flat JSON
 * object. Each value is written and read under a key spelled exactly like its field, so both
 * methods must change together when a setting is added or renamed.
 */
using UnityEngine;

public class GlisseGlobalConfigs : GlobalConfigSection 
{
	/// <summary>
	/// The Range attributes only shape the Inspector sliders; a value loaded by InitFromJson
	/// outside them, such as a negative speedMax, is stored as is.
	/// </summary>
	[Range(0.0f, 10.0f)]
	public float speedLossGoingUp = 0.02f;

	[Range(0.0f,10.0f)]
	public float speedGainGoingDown0 = 1.0f;

	[Range(0.0f,10.0f)]
	public float speedGainGoingDown100 = 3.0f;

	[Range(0.0f,3.0f)]
	public float speedLossBraking = 0.99f;

	[Range(0.0f,100.0f)]
	public float speedMax = 8.0f;

	[Range(0.0f,1.0f)]
	public float speedLowLimitFactor = 0.2f;

	[Range(0.0f,2.0f)]
	public float speedUpLimit0 = 0.5f;

	[Range(0.0f,2.0f)]
	public float speedUpLimit100 = 0.7f;

	[Range(0.0f,100.0f)]
	public float speedGainSpeedUp0 = 30;

	[Range(0.0f,100.0f)]
	public float speedGainSpeedUp100 = 15;

	#region implemented abstract members of GlobalConfigSection

	/// <summary>
	/// Builds a fresh object on each call, so callers can change the result without affecting these
	/// fields.
	/// </summary>
	public override JSONObject ToJson ()
	{
		JSONObject o = new JSONObject();
		o.AddField("speedLossGoingUp", speedLossGoingUp);
		o.AddField("speedGainGoingDown0", speedGainGoingDown0);
		o.AddField("speedGainGoingDown100", speedGainGoingDown100);
		o.AddField("speedLossBraking", speedLossBraking);
		o.AddField("speedMax", speedMax);
		o.AddField("speedLowLimitFactor", speedLowLimitFactor);
		o.AddField("speedUpLimit0", speedUpLimit0);
		o.AddField("speedUpLimit100", speedUpLimit100);
		o.AddField("speedGainSpeedUp0", speedGainSpeedUp0);
		o.AddField("speedGainSpeedUp100", speedGainSpeedUp100);
		return o;
	}

	public override void InitFromJson (JSONObject json)
	{
		json.GetField(ref speedLossGoingUp, "speedLossGoingUp");
		json.GetField(ref speedGainGoingDown0, "speedGainGoingDown0");
		json.GetField(ref speedGainGoingDown100, "speedGainGoingDown100");
		json.GetField(ref speedLossBraking, "speedLossBraking");
		json.GetField(ref speedMax, "speedMax");
		json.GetField(ref speedLowLimitFactor, "speedLowLimitFactor");
		json.GetField(ref speedUpLimit0, "speedUpLimit0");
		json.GetField(ref speedUpLimit100, "speedUpLimit100");
		json.GetField(ref speedGainSpeedUp0, "speedGainSpeedUp0");
		json.GetField(ref speedGainSpeedUp100, "speedGainSpeedUp100");
	}
	#endregion
}
