/// <summary>
/// Challenge states running from INACTIVE 0 through SUCCESS 4.
/// </summary>
public enum YRChallengeState { 
	INACTIVE	= 0,
	PROGRESS	= 1,
	TEMPFAILED	= 2,
	FAILED		= 3,
	SUCCESS 	= 4
};
