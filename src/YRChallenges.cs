using System;
using UnityEngine;

// ####################################################################################################################################################

public class YRBarrelDepthChallenge : YROneShotChallenge
{
	/// <summary>
	/// Localized name of the goal depth. It is resolved once in the constructor and reused by every
	/// text method, so it does not follow later changes to threshold.
	/// </summary>
	private string	depthName = string.Empty;
	
	public YRBarrelDepthChallenge(float value, float threshold) : base(value, threshold)
	{
		challengeType = YRChallengeType.BARREL_DEPTH;
		// The float threshold is truncated, so 1.9 selects depth 1.
		depthName = GetDepthNameFromGoal((int)threshold);
	}
	public override string	GetInactiveText()
	{
		return Localization.Localize("ingame_challenge_barrel_depth_inactive").Replace("$G", depthName);
	}
	public override string	GetProgressText()
	{
		// $V is filled with the goal's depth name, not a measured depth, so this text reads the
		// same at any progress.
		return Localization.Localize("ingame_challenge_barrel_depth_progress").Replace("$V", depthName);
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("ingame_challenge_barrel_depth_success").Replace("$G", depthName);
	}
	public override string	GetTempFailText()
	{
		return Localization.Localize("ingame_challenge_barrel_depth_fail").Replace("$V", depthName).Replace("$G", depthName);
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("ingame_challenge_barrel_depth_fail").Replace("$V", depthName).Replace("$G", depthName);
	}
	
	/// <summary>
	/// Builds the same depth name from a goal value without an instance.
	/// </summary>
	public static string	ToStringForInterface(float goal)
	{
		return Localization.Localize("ingame_challenge_barrel_depth_location_infos").Replace("$G", GetDepthNameFromGoal((int)goal));
	}
	
	public override string	GetIconName()
	{
		return "barrel-score";
	}
	public	static	string	GetIconeName()
	{
		return "barrel-score";
	}
	
    /// <summary>
    /// Caps value at threshold; a value of 2.5 against a threshold of 2 becomes 2.
    /// </summary>
    protected override void ValidateChallengeProgress()
    {
        if (value > threshold)
		{
			value = threshold;
		}
    }
	
	/// <summary>
	/// Maps 1 to the deep name and 2 to the super-deep name. Any other goal, including 0 or
	/// negatives, returns the localized form of the key UNDEFINED. The initial assignment is always
	/// overwritten by one of the cases.
	/// </summary>
	public static string GetDepthNameFromGoal(int goal)
	{
		string depthName = "UNDEFINED";
		switch(goal)
		{
			case 1 :
			{
				depthName = Localization.Localize("common_var_barreldepth_deep");
			}
			break;
			case 2 :
			{
				depthName = Localization.Localize("common_var_barreldepth_super_deep");
			}
			break;
			default:
				depthName = Localization.Localize("UNDEFINED");
				break;
		}
		return depthName;
	}
}


// ####################################################################################################################################################

public class YRBarrelLengthChallenge : YRIncrementalChallenge
{
	public YRBarrelLengthChallenge(float value, float threshold) : base(value, threshold)
	{
		challengeType = YRChallengeType.BARREL_LENGTH;
	}
	public override string	GetInactiveText()
	{
		// The inactive and success texts show only the goal; the remaining amount appears in
		// progress and fail texts.
		return Localization.Localize("ingame_challenge_barrel_length_inactive").Replace("$G", threshold.ToString());
	}
	public override string	GetProgressText()
	{
		// Shows the remainder, threshold minus value, rounded to one decimal with banker's
		// rounding at an exact midpoint. For example, threshold 5 and value 3.26 leave 1.74, shown
		// as 1.7.
		double	valueRounded = Math.Round(threshold - value, 1, MidpointRounding.ToEven);
		return Localization.Localize("ingame_challenge_barrel_length_progress").Replace("$V", valueRounded.ToString());
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("ingame_challenge_barrel_length_success").Replace("$G", threshold.ToString());
	}
	public override string	GetTempFailText()
	{
		// The remainder here comes from tempFailValue rather than value. Threshold 5 and
		// tempFailValue 4.2 leave 0.8.
		double tempValueRounded = Math.Round(this.threshold - this.tempFailValue, 1, MidpointRounding.ToEven);
		return Localization.Localize("ingame_challenge_barrel_length_fail").Replace("$V", tempValueRounded.ToString()).Replace("$G", threshold.ToString());
	}
	
	public override string	GetFailedText()
	{
		double	valueRounded = Math.Round(threshold - value, 1, MidpointRounding.ToEven);
		return Localization.Localize("ingame_challenge_barrel_length_fail").Replace("$V", valueRounded.ToString()).Replace("$G", threshold.ToString());
	}
	
	/// <summary>
	/// Fills only $G with the raw goal, so the map text names the target, not any progress.
	/// </summary>
	public static string	ToStringForInterface(float goal)
	{
		return Localization.Localize("ingame_challenge_barrel_length_location_infos").Replace("$G", goal.ToString());
	}
	
	public override string	GetIconName()
	{
		return "wave-length";
	}
	public	static	string	GetIconeName()
	{
		return "wave-length";
	}
	
    /// <summary>
    /// Once this cap has run, value is at most threshold, so the remainder shown by the text
    /// methods is not below zero.
    /// </summary>
    protected override void ValidateChallengeProgress()
    {
        if (value > threshold)
		{
			value = threshold;
		}
    }
}


// ####################################################################################################################################################

public class YRBarrelNumberChallenge : YRIncrementalChallenge
{
	public YRBarrelNumberChallenge(float value, float threshold) : base(value, threshold)
	{
		challengeType = YRChallengeType.BARREL_NUMBER;
	}
	public override string	GetInactiveText()
	{
		// All five texts print value and threshold raw through float.ToString, so 2 of 3 prints as
		// 2 and 3. Only the key changes per state, and the temp-fail and final-fail texts share
		// one key.
		return Localization.Localize("ingame_challenge_barrel_number_inactive").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetProgressText()
	{
		return Localization.Localize("ingame_challenge_barrel_number_progress").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("ingame_challenge_barrel_number_success").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	
	public override string	GetTempFailText()
	{
		return Localization.Localize("ingame_challenge_barrel_number_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("ingame_challenge_barrel_number_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	
	/// <summary>
	/// Map text for a barrel count goal; value is not involved.
	/// </summary>
	public static string	ToStringForInterface(float goal)
	{
		return Localization.Localize("ingame_challenge_barrel_number_location_infos").Replace("$G", goal.ToString());
	}
	
	/// <summary>
	/// Truncates the threshold and picks one of six numbered icons. A threshold of 2.9 truncates to
	/// 2, and anything outside 1 to 6, such as 0 or 7, falls back to the icon for 1.
	/// </summary>
	public override string GetIconName()
	{
		int		iThreshold = (int)(this.threshold);
		switch (iThreshold)
		{
		case 1:
			return "barrel-number-1";
		case 2:
			return "barrel-number-2";
		case 3:
			return "barrel-number-3";
		case 4:
			return "barrel-number-4";
		case 5:
			return "barrel-number-5";
		case 6:
			return "barrel-number-6";
		default:
			return "barrel-number-1";
		}
	}
	/// <summary>
	/// Static twin of GetIconName for callers holding only a goal value. The two switches must stay
	/// identical for map and in-game icons to match.
	/// </summary>
	public	static	string	GetIconeName(float thresholdValue)
	{
		int		iThreshold = (int)(thresholdValue);
		switch (iThreshold)
		{
		case 1:
			return "barrel-number-1";
		case 2:
			return "barrel-number-2";
		case 3:
			return "barrel-number-3";
		case 4:
			return "barrel-number-4";
		case 5:
			return "barrel-number-5";
		case 6:
			return "barrel-number-6";
		default:
			return "barrel-number-1";
		}
	}
}


// ####################################################################################################################################################

public class YRBarrelScoreChallenge : YROneShotChallenge
{
	public YRBarrelScoreChallenge(float value, float threshold) : base(value, threshold)
	{
		challengeType = YRChallengeType.BARREL_SCORE;
	}
	public override string	GetInactiveText()
	{
		return Localization.Localize("Gameplay_Challenge_BarrelScore_Inactive").Replace("$G", threshold.ToString());
	}
	public override string	GetProgressText()
	{
		// Remaining score is rounded to a whole number with Mathf.RoundToInt. Threshold 200 and
		// value 137.4 leave 62.6, shown as 63.
		int	valueRounded = Mathf.RoundToInt(threshold - value);
		return Localization.Localize("Gameplay_Challenge_BarrelScore_Progress").Replace("$V", valueRounded.ToString());
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("Gameplay_Challenge_BarrelScore_Success").Replace("$G", threshold.ToString());
	}
	public override string	GetTempFailText()
	{
		// Uses tempFailValue, so this shortfall can differ from the one GetFailedText derives from
		// value.
		int tempValueRounded = Mathf.RoundToInt(threshold - this.tempFailValue);
		return Localization.Localize("Gameplay_Challenge_BarrelScore_Fail").Replace("$V", tempValueRounded.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetFailedText()
	{
		int	valueRounded = Mathf.RoundToInt(threshold - value);
		return Localization.Localize("Gameplay_Challenge_BarrelScore_Fail").Replace("$V", valueRounded.ToString()).Replace("$G", threshold.ToString());
	}
	
	public static string	ToStringForInterface(float goal)
	{
		// The localization keys of this kind use a different naming pattern from the depth, length
		// and number kinds, so they must be looked up under these exact names.
		return Localization.Localize("WorldMap_LocationChallenge_Challenge_BarrelScore").Replace("$G", goal.ToString());
	}
	
	public override string	GetIconName()
	{
		return "barrel-score";
	}
	public	static	string	GetIconeName()
	{
		return "barrel-score";
	}
}


// ####################################################################################################################################################

public class YRCutbackNumberChallenge : YRIncrementalChallenge
{

	public YRCutbackNumberChallenge(float value, float threshold) : base(value, threshold)
	{
		// This kind sets NONE, while every other class here sets a named challenge type.
		challengeType = YRChallengeType.NONE;
	}
	public override string	GetInactiveText()
	{
		return Localization.Localize("Gameplay_Challenge_CutbackNumber_Inactive").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetProgressText()
	{
		return Localization.Localize("Gameplay_Challenge_CutbackNumber_Progress").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("Gameplay_Challenge_CutbackNumber_Success").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetTempFailText()
	{
		return Localization.Localize("Gameplay_Challenge_CutbackNumber_Fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("Gameplay_Challenge_CutbackNumber_Fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	
	/// <summary>
	/// Map text for a cutback goal, filling only $G.
	/// </summary>
	public static string	ToStringForInterface(float goal)
	{
		return Localization.Localize("WorldMap_LocationChallenge_Challenge_CutbackNumber").Replace("$G", goal.ToString());
	}
	
	/// <summary>
	/// Uses the trick-number icon set, with the same truncation and fallback to 1 as the
	/// barrel-number icons.
	/// </summary>
	public override string GetIconName()
	{
		int		iThreshold = (int)(this.threshold);
		switch (iThreshold)
		{
		case 1:
			return "trick-number-1";
		case 2:
			return "trick-number-2";
		case 3:
			return "trick-number-3";
		case 4:
			return "trick-number-4";
		case 5:
			return "trick-number-5";
		case 6:
			return "trick-number-6";
		default:
			return "trick-number-1";
		}
	}
	public	static	string	GetIconeName(float thresholdValue)
	{
		int		iThreshold = (int)(thresholdValue);
		switch (iThreshold)
		{
		case 1:
			return "trick-number-1";
		case 2:
			return "trick-number-2";
		case 3:
			return "trick-number-3";
		case 4:
			return "trick-number-4";
		case 5:
			return "trick-number-5";
		case 6:
			return "trick-number-6";
		default:
			return "trick-number-1";
		}
	}
}


// ####################################################################################################################################################

public class YRHeatSessionChallenge : YRChallenge
{
	/// <summary>
	/// Static, so every instance and the static ToStringForInterface share the number from the most
	/// recently constructed challenge.
	/// </summary>
	private static int							numSession;
	
	/// <summary>
	/// Passes zeros as value and threshold to the base; the session number is the only data this
	/// kind carries.
	/// </summary>
	public YRHeatSessionChallenge(int numSession) : base(0.0f, 0.0f)
	{
		challengeType = YRChallengeType.HEAT_SESSION;
		YRHeatSessionChallenge.numSession = numSession;
		this.challengeState = YRChallengeState.SUCCESS; // Challenge de validation d'une session, donc commençant par une 'validation'
	}
	
	public override void UpdateValue(float newValue)
	{
		// Stores newValue directly, with no comparison against threshold.
		this.value = newValue;
	}
	public override string	GetInactiveText()
	{
		return Localize("Gameplay_Challenge_HeatSession_Progress");
	}
	public override string	GetProgressText()
	{
		return Localization.Localize("Gameplay_Challenge_HeatSession_Progress").Replace("$I", YRHeatSessionChallenge.numSession.ToString());
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("Gameplay_Challenge_HeatSession_Progress").Replace("$I", YRHeatSessionChallenge.numSession.ToString());
	}
	public override string	GetTempFailText()
	{
		return Localization.Localize("Gameplay_Challenge_HeatSession_Progress").Replace("$I", YRHeatSessionChallenge.numSession.ToString());
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("Gameplay_Challenge_HeatSession_Progress").Replace("$I", YRHeatSessionChallenge.numSession.ToString());
	}
	
	/// <summary>
	/// Reads the shared static number, so it reflects whichever session challenge was built last.
	/// </summary>
	public static string	ToStringForInterface()
	{
		return Localization.Localize("WorldMap_LocationChallenge_Challenge_HeatSession").Replace("$I", YRHeatSessionChallenge.numSession.ToString());
	}
	
	public override string	GetIconName()
	{
		return "contest";
	}
	public	static	string	GetIconeName()
	{
		return "contest";
	}
}


// ####################################################################################################################################################

public class YRStepTrickNumberChallenge : YRIncrementalChallenge
{	
	/// <summary>
	/// Localized step name, resolved once in the constructor from the trick and step.
	/// </summary>
	private string	fancyStepName;
	
	public YRStepTrickNumberChallenge(float value, float threshold, YRTrickName trickName, string stepName) : base(value, threshold, trickName, stepName)
	{
		challengeType = YRChallengeType.STEP_TRICK_NUMBER;
		// Builds the key from the lowercased enum name of trickName, an underscore and stepName as
		// given. A trickName with no enum name makes Enum.GetName return null, and ToLower then
		// throws.
		this.fancyStepName = Localization.Localize("common_var_trickstep_" + Enum.GetName(typeof(YRTrickName), trickName).ToLower() + "_" + stepName);
	}
	public override string	GetInactiveText()
	{
		// $T comes from TextTool.UpFirst on the inherited trickName rather than from
		// fancyTrickName as in the trick-number kinds.
		return Localization.Localize("ingame_challenge_step_trick_number_inactive").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", TextTool.UpFirst(this.trickName)).Replace("$S", fancyStepName);
	}
	public override string	GetProgressText()
	{
		return Localization.Localize("ingame_challenge_step_trick_number_progress").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", TextTool.UpFirst(this.trickName)).Replace("$S", fancyStepName);
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("ingame_challenge_step_trick_number_success").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", TextTool.UpFirst(this.trickName)).Replace("$S", fancyStepName);
	}
	
	public override string	GetTempFailText()
	{
		return Localization.Localize("ingame_challenge_step_trick_number_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", TextTool.UpFirst(this.trickName)).Replace("$S", fancyStepName);
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("ingame_challenge_step_trick_number_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", TextTool.UpFirst(this.trickName)).Replace("$S", fancyStepName);
	}
	
	/// <summary>
	/// Takes the display name as screenName for $T, and the trick enum only to build the step key.
	/// </summary>
	public static string	ToStringForInterface(float goal, string screenName, YRTrickName trickName, string stepName)
	{
		// ToLower runs after TextTool.UpFirst, so the capital that UpFirst adds does not reach the
		// key.
		string fancyStepName = Localization.Localize("common_var_trickstep_" + TextTool.UpFirst(Enum.GetName(typeof(YRTrickName), trickName)).ToLower() + "_" + stepName);
		return Localization.Localize("ingame_challenge_step_trick_number_location_infos").Replace("$G", goal.ToString()).Replace("$T", TextTool.UpFirst(screenName)).Replace("$S", fancyStepName);
	}

	public override string GetIconName()
	{
		int		iThreshold = (int)(this.threshold);
		switch (iThreshold)
		{
		case 1:
			return "trick-number-1";
		case 2:
			return "trick-number-2";
		case 3:
			return "trick-number-3";
		case 4:
			return "trick-number-4";
		case 5:
			return "trick-number-5";
		case 6:
			return "trick-number-6";
		default:
			return "trick-number-1";
		}
	}
	/// <summary>
	/// Same mapping as GetIconName: truncation, six icons, fallback to 1.
	/// </summary>
	public	static	string	GetIconeName(float thresholdValue)
	{
		int		iThreshold = (int)(thresholdValue);
		switch (iThreshold)
		{
		case 1:
			return "trick-number-1";
		case 2:
			return "trick-number-2";
		case 3:
			return "trick-number-3";
		case 4:
			return "trick-number-4";
		case 5:
			return "trick-number-5";
		case 6:
			return "trick-number-6";
		default:
			return "trick-number-1";
		}
	}
}


// ####################################################################################################################################################

public class YRTrickBonusBarrelChallenge : YRIncrementalChallenge
{
	public YRTrickBonusBarrelChallenge(float value, float threshold, YRTrickName trickName) : base(value, threshold, trickName)
	{
		// Shares TRICK_NUMBER with YRTrickNumberChallenge; the two differ in their localization
		// keys, which contain barrel here.
		challengeType = YRChallengeType.TRICK_NUMBER;
	}
	public override string	GetInactiveText()
	{
		return Localization.Localize("ingame_challenge_trick_number_barrel_inactive").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetProgressText()
	{
		return Localization.Localize("ingame_challenge_trick_number_barrel_progress").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("ingame_challenge_trick_number_barrel_success").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetTempFailText()
	{
		return Localization.Localize("ingame_challenge_trick_number_barrel_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("ingame_challenge_trick_number_barrel_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	
	/// <summary>
	/// The caller supplies the already-formatted trick name for $T.
	/// </summary>
	public static string	ToStringForInterface(float goal, string fancyTrickName)
	{
		return Localization.Localize("ingame_challenge_trick_number_barrel_location_infos").Replace("$G", goal.ToString()).Replace("$T", fancyTrickName);
	}

	/// <summary>
	/// The trick-number icons are chosen by truncated threshold, with fallback to 1 outside 1 to 6.
	/// </summary>
	public override string GetIconName()
	{
		int		iThreshold = (int)(this.threshold);
		switch (iThreshold)
		{
		case 1:
			return "trick-number-1";
		case 2:
			return "trick-number-2";
		case 3:
			return "trick-number-3";
		case 4:
			return "trick-number-4";
		case 5:
			return "trick-number-5";
		case 6:
			return "trick-number-6";
		default:
			return "trick-number-1";
		}
	}
	public	static	string	GetIconeName(float thresholdValue)
	{
		int		iThreshold = (int)(thresholdValue);
		switch (iThreshold)
		{
		case 1:
			return "trick-number-1";
		case 2:
			return "trick-number-2";
		case 3:
			return "trick-number-3";
		case 4:
			return "trick-number-4";
		case 5:
			return "trick-number-5";
		case 6:
			return "trick-number-6";
		default:
			return "trick-number-1";
		}
	}
}


// ####################################################################################################################################################

public class YRTrickNumberChallenge : YRIncrementalChallenge
{
	public YRTrickNumberChallenge(float value, float threshold, YRTrickName trickName) : base(value, threshold, trickName)
	{
		challengeType = YRChallengeType.TRICK_NUMBER;
	}
	public override string	GetInactiveText()
	{
		// $T is filled from the inherited fancyTrickName; value and threshold print raw.
		return Localization.Localize("ingame_challenge_trick_number_inactive").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetProgressText()
	{
		return Localization.Localize("ingame_challenge_trick_number_progress").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("ingame_challenge_trick_number_success").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetTempFailText()
	{
		return Localization.Localize("ingame_challenge_trick_number_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("ingame_challenge_trick_number_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString()).Replace("$T", fancyTrickName);
	}
	
	/// <summary>
	/// Here the trick name parameter is a display string, placed into $T unchanged.
	/// </summary>
	public static string	ToStringForInterface(float goal, string trickName)
	{
		return Localization.Localize("ingame_challenge_trick_number_location_infos").Replace("$G", goal.ToString()).Replace("$T", trickName);
	}

	public override string GetIconName()
	{
		int		iThreshold = (int)(this.threshold);
		switch (iThreshold)
		{
		case 1:
			return "trick-number-1";
		case 2:
			return "trick-number-2";
		case 3:
			return "trick-number-3";
		case 4:
			return "trick-number-4";
		case 5:
			return "trick-number-5";
		case 6:
			return "trick-number-6";
		default:
			return "trick-number-1";
		}
	}
	public	static	string	GetIconeName(float thresholdValue)
	{
		int		iThreshold = (int)(thresholdValue);
		switch (iThreshold)
		{
		case 1:
			return "trick-number-1";
		case 2:
			return "trick-number-2";
		case 3:
			return "trick-number-3";
		case 4:
			return "trick-number-4";
		case 5:
			return "trick-number-5";
		case 6:
			return "trick-number-6";
		default:
			return "trick-number-1";
		}
	}
}


// ####################################################################################################################################################

public class YRTrickTimingChallenge : YROneShotChallenge
{
	private string	timingName = string.Empty;

	public YRTrickTimingChallenge(float value, float threshold, YRTrickName trickName) : base(value, threshold, trickName)
	{
		challengeType = YRChallengeType.TRICK_TIMING;
		// The timing name is derived once from the truncated threshold by
		// YRMission.ComputeTimingName, so a goal of 50.0 passes 50.
		timingName = YRMission.ComputeTimingName((int)threshold);
	}
	public override string	GetInactiveText()
	{
		return Localization.Localize("ingame_challenge_trick_timing_inactive").Replace("$G", timingName).Replace("$T", fancyTrickName);
	}
	public override string	GetProgressText()
	{
		// Progress shows the raw timing value, while the inactive and success texts show only the
		// goal's timing name.
		return Localization.Localize("ingame_challenge_trick_timing_progress").Replace("$V", value.ToString()).Replace("$T", fancyTrickName);
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("ingame_challenge_trick_timing_success").Replace("$G", timingName).Replace("$T", fancyTrickName);
	}
	public override string	GetTempFailText()
	{
		return Localization.Localize("ingame_challenge_trick_timing_fail").Replace("$V", value.ToString()).Replace("$G", timingName).Replace("$T", fancyTrickName);
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("ingame_challenge_trick_timing_fail").Replace("$V", value.ToString()).Replace("$G", timingName).Replace("$T", fancyTrickName);
	}
	
	public static string	ToStringForInterface(float goal, string fancyTrickName)
	{
		// Computes the same timing name from a goal value without an instance.
		return Localization.Localize("ingame_challenge_trick_timing_location_infos").Replace("$G", YRMission.ComputeTimingName((int)goal)).Replace("$T", fancyTrickName);
	}
	
	public override string GetIconName()
	{
		return "trick-timing";
	}
	public	static	string	GetIconeName()
	{
		return "trick-timing";
	}
}


// ####################################################################################################################################################

public class YRWaveLengthChallenge : YRIncrementalChallenge
{
	public YRWaveLengthChallenge(float value, float threshold) : base(value, threshold)
	{
		challengeType = YRChallengeType.WAVE_LENGTH;
	}
	public override string	GetInactiveText()
	{
		return Localization.Localize("ingame_challenge_wave_length_inactive").Replace("$G", threshold.ToString());
	}
	public override string	GetProgressText()
	{
		// Same remainder rounding as the barrel length kind. Threshold 3 and value 1.25 leave
		// exactly 1.75, a midpoint that rounds to even and shows 1.8.
		double valueRounded = Math.Round(threshold - value, 1, MidpointRounding.ToEven);
		return Localization.Localize("ingame_challenge_wave_length_progress").Replace("$V", valueRounded.ToString());
	}
	public override string	GetSuccessText()
	{
		return Localization.Localize("ingame_challenge_wave_length_success").Replace("$G", threshold.ToString());
	}
	public override string	GetTempFailText()
	{
		// The fail texts print the raw value, not the remainder used by the progress text.
		return Localization.Localize("ingame_challenge_wave_length_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	public override string	GetFailedText()
	{
		return Localization.Localize("ingame_challenge_wave_length_fail").Replace("$V", value.ToString()).Replace("$G", threshold.ToString());
	}
	
	/// <summary>
	/// Map text for a wave length goal, filling only $G.
	/// </summary>
	public static string	ToStringForInterface(float goal)
	{
		return Localization.Localize("ingame_challenge_wave_length_location_infos").Replace("$G", goal.ToString());
	}
	
	public override string GetIconName()
	{
		// Shares the wave-length icon with YRBarrelLengthChallenge.
		return "wave-length";
	}
	public	static	string	GetIconeName()
	{
		return "wave-length";
	}
}
