using UnityEngine;

/// <summary>
/// Take-off tuning. Speed and balance losses are fractions from 0 to 1, and angle thresholds are in
/// degrees from 0 to 90.
/// </summary>
public class TakeOffGlobalConfigs : GlobalConfigSection
{	
	/// <summary>
	/// The 0 and 100 values are the ends of the skill scale. Judging from their names, a value in
	/// between would be read between them, for example 0.7625 at skill 50.
	/// </summary>
	[Range(0f, 1f)]			
	public float	speedLossAtTakeOff0			= 0.825f;			// Perte de vitesse lorsqu'on fait un take off avec le skill à 0
	[Range(0f, 1f)]			
	public float    speedLossAtTakeOff100		= 0.7f;				// Perte de vitesse lorsqu'on fait un take off avec le skill à 100

	/// <summary>
	/// This applies on top of the skill-based take-off loss when the take-off is late.
	/// </summary>
	[Range(0f, 1f)]	
	public float	speedLossLateTakeOff		= 0.5f;				// Perte de vitesse lorsqu'on fait un take off en retard
	[Range(0f, 1f)]	
	public float	balanceLossLateTakeOff		= 0.3f;				// Perte d'équilibre lorsqu'on fait un take off en retard

	[Range(0f, 90f)]	
	public float	seuilAngleTakeOff			= 60f;				// Seuil de l'angle pour la force de rattrapage
	[Range(0f, 2f)]	
	public float	startRotationHeightBottomTakeOff = 0.5f;		// Hauteur à laquelle on commence à remonter
	[Range(0f, 1f)]	
	public float	speedRotationBottomTakeOff		= 0.8f;			// Vitesse à laquelle on applique la force de rattrapage
	[Range(0f, 90f)]	
	public float	seuilAngleBottomTakeOff			= 90f;			// Seuil de l'angle pour la force de rattrapage

	/// <summary>
	/// Keys are the field names exactly, so renaming a field changes the file format.
	/// </summary>
	public override JSONObject ToJson()
	{
		JSONObject jsonContainer = new JSONObject();

		jsonContainer.AddField ("speedLossAtTakeOff0", speedLossAtTakeOff0);
		jsonContainer.AddField ("speedLossAtTakeOff100", speedLossAtTakeOff100);
		jsonContainer.AddField ("speedLossLateTakeOff", speedLossLateTakeOff);
		jsonContainer.AddField ("balanceLossLateTakeOff", balanceLossLateTakeOff);
		jsonContainer.AddField ("seuilAngleTakeOff", seuilAngleTakeOff);
		jsonContainer.AddField ("startRotationHeightBottomTakeOff", startRotationHeightBottomTakeOff);
		jsonContainer.AddField ("speedRotationBottomTakeOff", speedRotationBottomTakeOff);
		jsonContainer.AddField ("seuilAngleBottomTakeOff", seuilAngleBottomTakeOff);

		return jsonContainer;
	}

	/// <summary>
	/// Only keys present in the JSON overwrite a field. Any other field keeps its current value.
	/// </summary>
	public override void InitFromJson(JSONObject json)
	{
		json.GetField(ref speedLossAtTakeOff0, "speedLossAtTakeOff0");
		json.GetField(ref speedLossAtTakeOff100, "speedLossAtTakeOff100");
		json.GetField(ref speedLossLateTakeOff, "speedLossLateTakeOff");
		json.GetField(ref balanceLossLateTakeOff, "balanceLossLateTakeOff");
		json.GetField(ref seuilAngleTakeOff, "seuilAngleTakeOff");
		json.GetField(ref startRotationHeightBottomTakeOff, "startRotationHeightBottomTakeOff");
		json.GetField(ref speedRotationBottomTakeOff, "speedRotationBottomTakeOff");
		json.GetField(ref seuilAngleBottomTakeOff, "seuilAngleBottomTakeOff");
	}
}
