/*
 * Base class for gameplay challenges in which a value is compared with a threshold. The state
 * machine runs INACTIVE to PROGRESS to SUCCESS or FAILED. It also has a TEMPFAILED state that
 * resets the value and drops back to INACTIVE after tempFailDuration seconds. Subclasses feed the
 * value through UpdateValue and call the protected validation steps. UpdateChallenge must be
 * called repeatedly for the temporary-fail timeout to expire. Display text is chosen by state from
 * abstract getters, and static helpers turn trick enum names into readable text.
 */
using UnityEngine;
using System;
using System.Text;

public abstract class YRChallenge {

	public int				idChallenge;

	// Have informations enought to know what challenge it is
	public YRChallengeType challengeType;		// Type of challenge
	
	public YRChallengeState challengeState;	// In progress, validate ...
	
	// Possible current track.
	public YRTrickName trick = YRTrickName.NONE;						// Specifications for a Trick Track (trick name)
	public string trickName;
	public string fancyTrickName;
	public string stepName;
	// Thresholds and data
	public float initValue;				// Initial value to reset challenge
	public float value;				// Current value for task 
	public float threshold;			// Success limit, 

	/// <summary>
	/// The value held when the challenge last fell into TEMPFAILED, kept after value itself is
	/// reset.
	/// </summary>
	public float tempFailValue;
	/// <summary>
	/// Time.time at the last temporary failure, used by CheckFailTimer.
	/// </summary>
	protected float tempFailTime;
	protected float tempFailDuration = 1.0f;

	// Constructor
	public YRChallenge(float value, float threshold){
		InitChallenge(value, threshold, YRTrickName.NONE, string.Empty);
	}

	public YRChallenge(float value, float threshold, YRTrickName trick){
		InitChallenge(value, threshold, trick, string.Empty);
	}

	public YRChallenge(float value, float threshold, YRTrickName trick, string stepName){
		InitChallenge(value, threshold, trick, stepName);
	}

	protected void InitChallenge(float value, float threshold, YRTrickName trick, string stepName){

		// Each challenge takes the next id from YRMission's shared counter.
		idChallenge = YRMission.GetNextChallengeId();
		initValue = value;
		this.value = initValue;
		this.threshold = threshold;
		this.trick = trick;
		this.stepName = stepName;
		trickName = YRChallenge.GetTrickName(trick);
		// Derived from trickName, so it must come after that line.
		fancyTrickName = YRChallenge.GetFancyTrickName(trickName);

		challengeState = YRChallengeState.INACTIVE;
	}

	public void UpdateChallenge(){

		if(challengeState == YRChallengeState.TEMPFAILED){
			CheckFailTimer();
		}

	}

	// NOTE : value can be a parameter to be set, or an accumulator
	public abstract void UpdateValue(float value);

	/// <summary>
	/// INACTIVE and TEMPFAILED both move to PROGRESS. SUCCESS and FAILED are only logged and left
	/// unchanged, so a finished challenge is never restarted here.
	/// </summary>
	protected virtual void UpdateState(){
		
		if(challengeState == YRChallengeState.INACTIVE){
			if(AppParams.Instance.logChallenges){
				Debug.Log("Start Challenge");
			}
			challengeState = YRChallengeState.PROGRESS;
		}
		else if(challengeState == YRChallengeState.TEMPFAILED){
			if(AppParams.Instance.logChallenges){
				Debug.Log("Challenge was temporarly failed ! Restart");
			}
			challengeState = YRChallengeState.PROGRESS;
		}
		else if(challengeState == YRChallengeState.SUCCESS){
			if(AppParams.Instance.logChallenges){
				Debug.Log("Challenge already succeeded ! Abort");
			}
			
		}
		else if(challengeState == YRChallengeState.FAILED){
			if(AppParams.Instance.logChallenges){
				Debug.Log("Challenge failed ! Abort");
			}			
		}
		
	}

	public virtual void TempScore(){
		ValidateTempProgress();
	}

	protected virtual void ValidateChallengeProgress(){

		if(AppParams.Instance.logChallenges){
			Debug.Log("Validate progress default Challenge ...");
		}

		// Check threshold -> upddate state
		if(IsSuccess()){
			challengeState = YRChallengeState.SUCCESS;
		}	
	}

	/// <summary>
	/// On a miss the reached value and the time are stored before the value is reset. For example,
	/// value 3 against threshold 5 gives TEMPFAILED, tempFailValue 3, and value set back to
	/// initValue.
	/// </summary>
	protected virtual void ValidateTempProgress(){

		if(AppParams.Instance.logChallenges){
			Debug.Log("Validate progress default Challenge ...");
		}
		// Check threshold -> upddate state
		if(!IsSuccess()){
			challengeState = YRChallengeState.TEMPFAILED;
			tempFailValue = this.value;
			tempFailTime = Time.time;
			ResetChallenge();
		}	
		else{
			challengeState = YRChallengeState.SUCCESS;
		}
	}

	/// <summary>
	/// Final validation: a miss becomes FAILED, which UpdateState never leaves.
	/// </summary>
	protected virtual void ValidateChallenge(){
		if(AppParams.Instance.logChallenges){
			Debug.Log("Validate default Challenge ...");
		}
		// Check threshold -> upddate state
		if(!IsSuccess()){ 
			challengeState = YRChallengeState.FAILED;
		}	
		else{
			challengeState = YRChallengeState.SUCCESS;
		}
	}

	public virtual bool IsSuccess(){
		return value >= threshold;
	}

	public virtual bool IsFinalSuccess(){
		return challengeState == YRChallengeState.SUCCESS;
	}

	public virtual void CheckFailTimer(){

		if(challengeState == YRChallengeState.TEMPFAILED){
			// The comparison is strict. With the default 1.0 s and a failure at Time.time 10, the
			// state returns to INACTIVE on the first check after Time.time passes 11.
			if(Time.time - tempFailTime > tempFailDuration){
				StopTempFail();
			}
		}
	}

	public void StopTempFail(){
		// Returning to INACTIVE lets the next UpdateState move the challenge to PROGRESS again.
		challengeState = YRChallengeState.INACTIVE;
	}

	public void ResetChallenge(){
		value = initValue;
	}

	/// <summary>
	/// Resets both the value and the state, unlike ResetChallenge, which touches only the value.
	/// </summary>
	public void RestoreInitChallengeParams(){
		ResetChallenge();
		challengeState = YRChallengeState.INACTIVE;
	}

	// Gameplay
	public abstract string GetInactiveText();
	public abstract string GetProgressText();
	public abstract string GetSuccessText();
	public abstract string GetTempFailText();
	public abstract string GetFailedText();
	public abstract string GetIconName();


	/// <summary>
	/// Each of the five states maps to one getter. Any other state yields an empty string.
	/// </summary>
	public string ToStringForGameplay(){
		
		string toDisplay = string.Empty;
		
		
		if(challengeState == YRChallengeState.INACTIVE){
			toDisplay = GetInactiveText();
		}else if(challengeState == YRChallengeState.PROGRESS){
			toDisplay = GetProgressText();
		}else if(challengeState == YRChallengeState.SUCCESS){
			toDisplay = GetSuccessText();
		}else if(challengeState == YRChallengeState.TEMPFAILED){
			toDisplay = GetTempFailText();
		}else if(challengeState == YRChallengeState.FAILED){
			toDisplay = GetFailedText();
		}
		
		return toDisplay;
	}

	public static string GetChallengeName(YRChallengeType challengeType){
		return Enum.GetName(typeof(YRChallengeType), challengeType);
	}

	public static string GetTrickName(YRTrickName trick){

		if(trick != YRTrickName.NONE){
			
			string trickName = Enum.GetName(typeof(YRTrickName), trick);	
			// Drops everything from the last underscore onward, so every name other than NONE must
			// contain '_'. Otherwise LastIndexOf gives -1 and Substring throws. For example, a
			// name of the form A_B_1 becomes "a b".
			trickName = trickName.Substring(0, trickName.LastIndexOf('_'));
			trickName = trickName.Replace('_',' ');
			trickName = trickName.ToLowerInvariant();
			return trickName;
		}

		return "None";
	}

	public static string GetFancyTrickName(string trickName){

		// GetTrickName output has no underscores left, so this usually yields one segment. Only
		// its first letter is capitalised, and a trailing space is always added: "a b" becomes "A
		// b ".
		string[] split = trickName.Split('_');
		StringBuilder sb = new StringBuilder();

		foreach(string s in split){
			sb.Append(char.ToUpper(s[0]) + s.Substring(1));
			sb.Append(" ");
		}

		return sb.ToString();
	}

	public override string ToString() {
		return Enum.GetName(typeof(YRChallengeType), challengeType) +", Goal : "+threshold;
	}

	public string Localize(string key){
		return Localization.Localize(key);
	}

	public string Localize(string key, string goal, string value){
		// Fills the $G and $V placeholders of the localized text. For example, "Reach $G, now $V"
		// with goal "5" and value "3" gives "Reach 5, now 3".
		return Localization.Localize(key).Replace("$G",goal).Replace("$V",value);
	}

	public string Localize(string key, string goal, string value, string Trick){
		return Localization.Localize(key).Replace("$G",goal).Replace("$V",value).Replace("$T", Trick);
	}
}
