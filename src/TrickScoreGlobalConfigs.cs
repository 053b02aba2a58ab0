/*
 * Holds one score setup per bodyboard trick, each built from a trick name and eight
 * classifications: points, recovery, speed and balance loss, rider angle, rider speed, rider
 * height, wave breaking and wave hollowness. ToJson and InitFromJson move the eight named setups
 * to and from JSON under keys matching their field names, and each setup handles its own content.
 * The surfConfigs list is read only through GetSurfConfig and is left out of both JSON methods, so
 * it keeps what the inspector holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrickScoreGlobalConfigs : GlobalConfigSection
{
	/// <summary>
	/// Forward spin is the one setup with a horizontal rider angle; the two spins are also the only
	/// ones with middle rider height, every other setup uses MAX.
	/// </summary>
	[Space(5)]
	public YRTrickScoreConfig forwardSpinConfig = new YRTrickScoreConfig(
		YRTrickName.FORWARD_SPIN_BODYBOARD, 
		TrickPointClassification.LOW,
		TrickRecoveryClassification.NORMAL,
		TrickSpeedAndBalanceLossClassification.BAD,
		TrickRiderAngleClassification.HORIZONTAL,
		TrickRiderSpeedClassification.FAST,
		TrickRiderHeightClassification.MIDDLE,
		TrickWaveBreakingClassification.CURL,
		TrickWaveHollowClassification.MEDIUM);

	[Space(5)]
	public YRTrickScoreConfig reverseSpinConfig = new YRTrickScoreConfig(
		YRTrickName.REVERSE_SPIN_BODYBOARD, 
		TrickPointClassification.LOW,
		TrickRecoveryClassification.LONG,
		TrickSpeedAndBalanceLossClassification.NORMAL,
		TrickRiderAngleClassification.UP,
		TrickRiderSpeedClassification.FAST,
		TrickRiderHeightClassification.MIDDLE,
		TrickWaveBreakingClassification.CURL,
		TrickWaveHollowClassification.NORMAL);


	[Space(5)]
	public YRTrickScoreConfig rolloConfig = new YRTrickScoreConfig(
		YRTrickName.EL_ROLLO_BODYBOARD, 
		TrickPointClassification.LOW,
		TrickRecoveryClassification.FAST,
		TrickSpeedAndBalanceLossClassification.NORMAL,
		TrickRiderAngleClassification.UP,
		TrickRiderSpeedClassification.FAST,
		TrickRiderHeightClassification.MAX,
		TrickWaveBreakingClassification.CURL,
		TrickWaveHollowClassification.MEDIUM);

	/// <summary>
	/// Invert air is one of three HIGH point setups, with airForwardConfig and backflipConfig;
	/// unlike those two it expects a curl rather than a breaking wave.
	/// </summary>
	[Space(5)]
	public YRTrickScoreConfig invertAirConfig = new YRTrickScoreConfig(
		YRTrickName.INVERT_AIR_BODYBOARD, 
		TrickPointClassification.HIGH,
		TrickRecoveryClassification.NORMAL,
		TrickSpeedAndBalanceLossClassification.BAD,
		TrickRiderAngleClassification.UP,
		TrickRiderSpeedClassification.FAST,
		TrickRiderHeightClassification.MAX,
		TrickWaveBreakingClassification.CURL,
		TrickWaveHollowClassification.MEDIUM);

	/// <summary>
	/// Forward air is the only setup asking for MAX rider speed and HIGH wave hollowness.
	/// </summary>
	[Space(5)]
	public YRTrickScoreConfig airForwardConfig = new YRTrickScoreConfig(
		YRTrickName.FORWARD_AIR_BODYBOARD, 
		TrickPointClassification.HIGH,
		TrickRecoveryClassification.NORMAL,
		TrickSpeedAndBalanceLossClassification.GOOD,
		TrickRiderAngleClassification.MAX,
		TrickRiderSpeedClassification.MAX,
		TrickRiderHeightClassification.MAX,
		TrickWaveBreakingClassification.BREAKING,
		TrickWaveHollowClassification.HIGH);

	/// <summary>
	/// The three air setups, forward, reverse and backflip, are the only ones with MAX rider angle
	/// and a BREAKING wave; all others expect a curl.
	/// </summary>
	[Space(5)]
	public YRTrickScoreConfig airReverseConfig = new YRTrickScoreConfig(
		YRTrickName.REVERSE_AIR_BODYBOARD, 
		TrickPointClassification.LOW,
		TrickRecoveryClassification.NORMAL,
		TrickSpeedAndBalanceLossClassification.NORMAL,
		TrickRiderAngleClassification.MAX,
		TrickRiderSpeedClassification.FAST,
		TrickRiderHeightClassification.MAX,
		TrickWaveBreakingClassification.BREAKING,
		TrickWaveHollowClassification.MEDIUM);

	[Space(5)]
	public YRTrickScoreConfig backflipConfig = new YRTrickScoreConfig(
		YRTrickName.BACKFLIP_BODYBOARD, 
		TrickPointClassification.HIGH,
		TrickRecoveryClassification.LONG,
		TrickSpeedAndBalanceLossClassification.GOOD,
		TrickRiderAngleClassification.MAX,
		TrickRiderSpeedClassification.FAST,
		TrickRiderHeightClassification.MAX,
		TrickWaveBreakingClassification.BREAKING,
		TrickWaveHollowClassification.MEDIUM);

	/// <summary>
	/// ARS is the single setup with NORMAL points.
	/// </summary>
	[Space(5)]
	public YRTrickScoreConfig arsConfig = new YRTrickScoreConfig(
		YRTrickName.ARS_BODYBOARD, 
		TrickPointClassification.NORMAL,
		TrickRecoveryClassification.LONG,
		TrickSpeedAndBalanceLossClassification.GOOD,
		TrickRiderAngleClassification.UP,
		TrickRiderSpeedClassification.FAST,
		TrickRiderHeightClassification.MAX,
		TrickWaveBreakingClassification.CURL,
		TrickWaveHollowClassification.MEDIUM);

	/// <summary>
	/// The surf tricks' configs, each found by its trickName.
	/// </summary>
	[Space(5)]
	public List<YRTrickScoreConfig> surfConfigs = new List<YRTrickScoreConfig>();

	/// <summary>
	/// List.Find scans in order and returns the first entry whose trickName matches, so a later
	/// entry with the same name is never reached; with no match it returns the element type's
	/// default, null for a class.
	/// </summary>
	public YRTrickScoreConfig GetSurfConfig(YRTrickName trickName)
	{
		return surfConfigs.Find(config => config.trickName == trickName);
	}

	public override JSONObject ToJson()
	{
		JSONObject jsonContainer = new JSONObject();

		jsonContainer.AddField ("forwardSpinConfig", forwardSpinConfig.ToJson());
		jsonContainer.AddField ("reverseSpinConfig", reverseSpinConfig.ToJson());
		jsonContainer.AddField ("rolloConfig", rolloConfig.ToJson());
		jsonContainer.AddField ("invertAirConfig", invertAirConfig.ToJson());
		jsonContainer.AddField ("airForwardConfig", airForwardConfig.ToJson());
		jsonContainer.AddField ("airReverseConfig", airReverseConfig.ToJson());
		jsonContainer.AddField ("backflipConfig", backflipConfig.ToJson());
		jsonContainer.AddField ("arsConfig", arsConfig.ToJson());

		return jsonContainer;
	}

	public override void InitFromJson(JSONObject json)
	{
		forwardSpinConfig.InitFromJson(json.GetField("forwardSpinConfig"));
		reverseSpinConfig.InitFromJson(json.GetField("reverseSpinConfig"));
		rolloConfig.InitFromJson(json.GetField("rolloConfig"));
		invertAirConfig.InitFromJson(json.GetField("invertAirConfig"));
		airForwardConfig.InitFromJson(json.GetField("airForwardConfig"));
		airReverseConfig.InitFromJson(json.GetField("airReverseConfig"));
		backflipConfig.InitFromJson(json.GetField("backflipConfig"));
		arsConfig.InitFromJson(json.GetField("arsConfig"));
	}
}
