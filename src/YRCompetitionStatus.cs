/// <summary>
/// Competition states running from INACTIVE 0 to FINISHED 4.
/// </summary>
public enum YRCompetitionStatus { 
	INACTIVE		= 0,
	PROGRESS		= 1,
	PAUSED			= 2,
	ROUND_COMPLETED = 3,
	FINISHED		= 4
};
