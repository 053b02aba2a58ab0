/*
 * Records one finished trick as plain values (score, length in seconds, height in metres, timing
 * as a fraction shown in percent, and risk) for storage and logging. ToString formats the record
 * for the log, and Serialised turns it into string pairs with timing scaled to percent.
 */
using System.Collections.Generic;
using System;

/**
 * Describe trick done (becareful not trick instance) with score.
 * Useful to save score and trick
 */
public class YRTrickDone : IYRLogabble
{
	public YRTrickName idTrick;
	public float score;
	public float length;
	public float height;
	public float timing;
	public float risk;

    public YRTrickDone(YRTrickName _idTrick, float _score, float _length, float _height, float _timing, float _risk)
	{
		idTrick = _idTrick;
		score = _score;
		length = _length;
		height = _height;
		timing = _timing;
		risk = _risk;
	}

	public float GetTiming100()
	{
		return timing * 100;
	}

	public string ToString()
	{
		// Example: score 450, timing 0.873 and length 1.256 give "... : 450 - 87%, Length : 1.26s,
		// ..." because the cast truncates the percent and Math.Round keeps two decimals.
		return YRChallenge.GetTrickName(idTrick) + " : " + score + " - " + (int)(timing * 100) + "%, Length : " + Math.Round(length, 2) + "s, Height :" + Math.Round(height, 2) + "m";
	}

	public Dictionary<string, string> Serialised()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();

		dict.Add("TrickName", Enum.GetName(typeof(YRTrickName), idTrick));
		dict.Add("Score", score.ToString());
		dict.Add("Length", length.ToString());
		dict.Add("Height", height.ToString());
		dict.Add("Timing", GetTiming100().ToString());           
		dict.Add("Risk", risk.ToString());

		return dict;
	}
}
