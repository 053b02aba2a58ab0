/// <summary>
/// Leaderboard time spans valued TODAY 0 to ALL_TIME 2, despite the declaration order.
/// </summary>
public enum GCBoardTimeSpan {


		ALL_TIME = 2,
		WEEK	 = 1,
		TODAY	 = 0
};
