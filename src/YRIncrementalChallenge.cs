/// <summary>
/// A challenge whose value accumulates: each update adds its amount (a time step, a length or 1)
/// to the value, then the state and progress are checked.
/// </summary>
public abstract class YRIncrementalChallenge : YRChallenge {

	public YRIncrementalChallenge(float value, float threshold) : base(value, threshold){
	}

	public YRIncrementalChallenge(float value, float threshold, YRTrickName trick) : base(value, threshold, trick){
	}

	public YRIncrementalChallenge(float value, float threshold, YRTrickName trick, string stepName) : base(value, threshold, trick, stepName){
	}

	public override void UpdateValue(float value){
		this.value += value;
		UpdateState();
		ValidateChallengeProgress();
	}
}
