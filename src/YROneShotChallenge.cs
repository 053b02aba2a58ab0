/// <summary>
/// A challenge judged on a single result: each update replaces the value (a score, a depth code
/// or a timing), then the state and progress are checked.
/// </summary>
public abstract class YROneShotChallenge : YRChallenge {

	public YROneShotChallenge(float value, float threshold) : base(value, threshold){
	}

	public YROneShotChallenge(float value, float threshold, YRTrickName trick) : base(value, threshold, trick){
	}

	public override void UpdateValue(float value){
		this.value = value;
		UpdateState();
		ValidateChallengeProgress();
	}
}
