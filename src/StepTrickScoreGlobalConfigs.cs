/*
 * Holds the scoring setup for one step trick, the bodyboard cutback, created with an empty step
 * list and stored under the key cutbackConfig when exported.
 */
using UnityEngine;
using System.Collections.Generic;

public class StepTrickScoreGlobalConfigs : GlobalConfigSection
{
	[Space(5)]
	public YRStepTrickScoreConfig cutbackConfig = new YRStepTrickScoreConfig(
		YRTrickName.CUTBACK_BODYBOARD, 
		TrickRiderAngleClassification.UP,
		TrickRiderSpeedClassification.FAST,
		TrickRiderHeightClassification.TOP,
		TrickWaveBreakingClassification.FLAT,
		TrickWaveHollowClassification.NORMAL,
		new List<YRStepTrickScoreStepConfig>());

	public override JSONObject ToJson()
	{
		JSONObject jsonContainer = new JSONObject();

		jsonContainer.AddField ("cutbackConfig", cutbackConfig.ToJson());

		return jsonContainer;
	}

	public override void InitFromJson(JSONObject json)
	{
		// Loads into the existing cutbackConfig object rather than replacing it.
		cutbackConfig.InitFromJson(json.GetField("cutbackConfig"));
	}
}
