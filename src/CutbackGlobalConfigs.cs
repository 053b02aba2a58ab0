/*
 * Stores six cutback angle and rotation-speed settings on a component and serializes them to a
 * flat JSON object with one key per field, named after the variable. InitFromJson reads the same
 * keys back, so renaming a field or key on only one side breaks the round trip.
 */
using UnityEngine;

public class CutbackGlobalConfigs : GlobalConfigSection 
{
	[Range(0.0f,180.0f)]
	public float angleToTop = 90.0f;

	[Range(0.0f, 180.0f)]
	public float angleToBack = 50.0f;

	[Range(0.0f, 90.0f)]
	public float angleDestinationCutbackEnd = 45.0f;

	[Range(0.0f, 90.0f)]
	public float angleDestinationReverseCutbackEnd = 45.0f;

	/// <summary>
	/// The Min and Max values are independent sliders; nothing in this class keeps Min at or below
	/// Max.
	/// </summary>
	[Range(0.0f, 720.0f)]
	public float vitesseRotationMin = 170.0f;

	[Range(0.0f, 720.0f)]
	public float vitesseRotationMax = 200.0f;

	#region implemented abstract members of GlobalConfigSection

	public override JSONObject ToJson ()
	{
		JSONObject o = new JSONObject();
		o.AddField("angleToTop", angleToTop);
		o.AddField("angleToBack", angleToBack);
		o.AddField("angleDestinationCutbackEnd", angleDestinationCutbackEnd);
		o.AddField("angleDestinationReverseCutbackEnd", angleDestinationReverseCutbackEnd);
		o.AddField("vitesseRotationMin", vitesseRotationMin);
		o.AddField("vitesseRotationMax", vitesseRotationMax);
		return o;
	}

	public override void InitFromJson (JSONObject json)
	{
		json.GetField(ref angleToTop, "angleToTop");
		json.GetField(ref angleToBack, "angleToBack");
		json.GetField(ref angleDestinationCutbackEnd, "angleDestinationCutbackEnd");
		json.GetField(ref angleDestinationReverseCutbackEnd, "angleDestinationReverseCutbackEnd");
		json.GetField(ref vitesseRotationMin, "vitesseRotationMin");
		json.GetField(ref vitesseRotationMax, "vitesseRotationMax");
	}

	#endregion
}
