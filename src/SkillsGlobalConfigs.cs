/*
 * Holds eight skill values, each shown in the inspector as a 0 to 200 slider with a default of
 * 100, and copies them to and from JSON using keys spelled exactly like the fields.
 */
using UnityEngine;

public class SkillsGlobalConfigs : GlobalConfigSection
{
	[Range(0f, 200f)]
	public float SKILL_ACCEL      = 100f;
	[Range(0f, 200f)]
	public float SKILL_BALANCE    = 100f;
	[Range(0f, 200f)]
	public float SKILL_CONTROL    = 100f;
	[Range(0f, 200f)]
	public float SKILL_TUBE      = 100f;
	[Range(0f, 200f)]
	public float SKILL_TAKEOFF   = 100f;
	[Range(0f, 200f)]
	public float SKILL_PROJECTION = 100f;
	[Range(0f, 200f)]
	public float SKILL_TECHNIQUE  = 100f;
	[Range(0f, 200f)]
	public float SKILL_ALL        = 100f;

	public override JSONObject ToJson()
	{
		JSONObject jsonContainer = new JSONObject();

		jsonContainer.AddField ("SKILL_ACCEL"		, SKILL_ACCEL);
		jsonContainer.AddField ("SKILL_BALANCE"		, SKILL_BALANCE);
		jsonContainer.AddField ("SKILL_CONTROL"		, SKILL_CONTROL);
		jsonContainer.AddField ("SKILL_TUBE"		, SKILL_TUBE);
		jsonContainer.AddField ("SKILL_TAKEOFF"		, SKILL_TAKEOFF);
		jsonContainer.AddField ("SKILL_PROJECTION"	, SKILL_PROJECTION);
		jsonContainer.AddField ("SKILL_TECHNIQUE"	, SKILL_TECHNIQUE);
		jsonContainer.AddField ("SKILL_ALL"			, SKILL_ALL);

		return jsonContainer;
	}

	/// <summary>
	/// Range only limits the inspector slider, so a value read here is kept as loaded, for example
	/// 250 stays 250. The keys must match those ToJson writes, or an exported file will not load
	/// back into the same fields.
	/// </summary>
	public override void InitFromJson(JSONObject json)
	{
		json.GetField(ref SKILL_ACCEL		, "SKILL_ACCEL");
		json.GetField(ref SKILL_BALANCE		, "SKILL_BALANCE");
		json.GetField(ref SKILL_CONTROL		, "SKILL_CONTROL");
		json.GetField(ref SKILL_TUBE		, "SKILL_TUBE");
		json.GetField(ref SKILL_TAKEOFF		, "SKILL_TAKEOFF");
		json.GetField(ref SKILL_PROJECTION	, "SKILL_PROJECTION");
		json.GetField(ref SKILL_TECHNIQUE	, "SKILL_TECHNIQUE");
		json.GetField(ref SKILL_ALL			, "SKILL_ALL");
	}

}
