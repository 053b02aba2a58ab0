using System;

/// <summary>
/// One challenge of a spot's mission, as set in the Inspector or read from the world map JSON; YRMission
/// makes the challenge of the run from it.
/// </summary>
[Serializable]
public class Challenge
{
	public YRChallengeType challengeType = YRChallengeType.NONE;
	public float initialValue;
	public float thresholdValue;

	// Trick challenges only
	public YRTrickName trickName = YRTrickName.NONE;
	// Step trick challenges only: the step the trick must end on, any step when empty
	public string exitStepName = string.Empty;
}
