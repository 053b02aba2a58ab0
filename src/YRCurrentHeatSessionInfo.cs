/*
 * Holds, in static fields shared across the program, the competition, heat, session, score and
 * player of one heat session.
 */
using UnityEngine;

public static class YRCurrentHeatSessionInfo {

	public static int competitionId;
	public static int heatId;
	public static int numSession;
	public static float score;
	public static int playerId;

	public static void SetScore(float score)
	{
	}

	public static string getJSONTest()
	{
		return "";
	}
}
