/*
 * Builds lookup tables that turn a 0–10 timing score sum into trick points, a recovery factor, a
 * speed loss and a balance loss, each table chosen by a classification enum. The constructor reads
 * the riding points rate and the log flag from the GlobalConfigs and AppParams singletons, then
 * fills four dictionaries of YRInterval tables. After that the four getters only read those
 * tables. Each getter looks up the table for its classification, takes the step value for the
 * score sum, and logs the result when score logging is on.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class YRScoreCalibration
{
	// ---------
	// Variables
	// ---------
	public float WaveRidingPtsPerSec;

	/// <summary>
	/// Point tables keyed by classification; each maps a score sum to points by step, with
	/// breakpoints added in rising order as the YRInterval lookup needs.
	/// </summary>
	private Dictionary<TrickPointClassification,YRInterval<int>> trickPointsConfig;
	private Dictionary<TrickRecoveryClassification,YRInterval<float>> trickRecoveryConfig;
	private Dictionary<TrickSpeedAndBalanceLossClassification,YRInterval<float>> trickSpeedLossConfig;
	private Dictionary<TrickSpeedAndBalanceLossClassification,YRInterval<float>> trickBalanceLossConfig;
	/// <summary>
	/// Copied once from AppParams at construction, so later changes to the app setting do not reach
	/// this instance.
	/// </summary>
	private bool logScore;

	// -------------------
	// Classification Configs
	public YRScoreCalibration(){
		// Both steps read singletons, so GlobalConfigs and AppParams must be ready before this
		// object is built.
		ConfigSimpleScores();
		ConfigAllClassification();
	}

	private void ConfigSimpleScores(){
		WaveRidingPtsPerSec = GlobalConfigs.Instance.ridingScoreConfigs.waveRidingPtsPerSec;
		logScore = AppParams.Instance.logScore;
	}

	private void ConfigAllClassification(){
		ConfigTrickPointClassification();
		ConfigTrickRecoveryClassification();
		ConfigTrickSpeedAndBalanceLossClassification();
	}

	private void ConfigTrickPointClassification(){
		trickPointsConfig = new Dictionary<TrickPointClassification, YRInterval<int>>();
		//HIGH
		YRInterval<int> high = new YRInterval<int> (0, 10, 5000 );
		high.AddIntervalValue (2, 6000 );
		high.AddIntervalValue (4, 7000 );
		high.AddIntervalValue (6, 8000 );
		high.AddIntervalValue (8, 9000 );
		high.AddIntervalValue (10, 10000 );
		trickPointsConfig.Add (TrickPointClassification.HIGH ,high);
		//NORMAL
		YRInterval<int> normal = new YRInterval<int> ( 0, 10, 3000 );
		normal.AddIntervalValue ( 3 , 4000 );
		normal.AddIntervalValue ( 5 , 5000 );
		normal.AddIntervalValue ( 7 , 6000 );
		normal.AddIntervalValue ( 9 , 7000 );
		trickPointsConfig.Add (TrickPointClassification.NORMAL ,normal);
		//LOW
		YRInterval<int> low = new YRInterval<int> ( 0 , 10 , 0 );
		low.AddIntervalValue ( 2 , 1000 );
		low.AddIntervalValue ( 4 , 2000 );
		low.AddIntervalValue ( 6 , 3000 );
		low.AddIntervalValue ( 8 , 4000 );
		low.AddIntervalValue ( 10 , 5000 );
		trickPointsConfig.Add (TrickPointClassification.LOW ,low);

	}

	private void ConfigTrickRecoveryClassification(){
		trickRecoveryConfig = new Dictionary<TrickRecoveryClassification, YRInterval<float>> ();

		// Recovery factors fall as the score sum rises. FAST runs from 1.0 down to 0.5; for
		// example, a sum of 7 lands in the band that starts at 6 and gives 0.7.
		YRInterval<float> fast = new YRInterval<float> ( 0 , 10 , 1.0f );
		fast.AddIntervalValue ( 2 , 0.9f );
		fast.AddIntervalValue ( 4 , 0.8f );
		fast.AddIntervalValue ( 6 , 0.7f );
		fast.AddIntervalValue ( 8 , 0.6f );
		fast.AddIntervalValue ( 10 , 0.5f );
		trickRecoveryConfig.Add (TrickRecoveryClassification.FAST ,fast);

		YRInterval<float> normal = new YRInterval<float> ( 0 , 10 , 1.2f );
		normal.AddIntervalValue ( 3 , 1.1f );
		normal.AddIntervalValue ( 5 , 1.0f );
		normal.AddIntervalValue ( 7 , 0.9f );
		normal.AddIntervalValue ( 9 , 0.8f );
		trickRecoveryConfig.Add (TrickRecoveryClassification.NORMAL ,normal);

		YRInterval<float> longR = new YRInterval<float> ( 0 , 10 , 1.5f );
		longR.AddIntervalValue ( 2 , 1.4f );
		longR.AddIntervalValue ( 4 , 1.3f );
		longR.AddIntervalValue ( 6 , 1.2f );
		longR.AddIntervalValue ( 8 , 1.1f );
		longR.AddIntervalValue ( 10 , 1.0f );
		trickRecoveryConfig.Add (TrickRecoveryClassification.LONG ,longR);
	}

	private void ConfigTrickSpeedAndBalanceLossClassification(){
		trickSpeedLossConfig = new Dictionary<TrickSpeedAndBalanceLossClassification, YRInterval<float>> ();
		trickBalanceLossConfig = new Dictionary<TrickSpeedAndBalanceLossClassification, YRInterval<float>> ();

		// Speed and balance tables share breakpoints within each class, and the balance values are
		// ten times the speed values. With GOOD, a sum of 5 lies in the band from 3 and gives 2
		// for speed and 20 for balance.
		YRInterval<float> speedGood = new YRInterval<float> ( 0 , 10 , 3f );
		speedGood.AddIntervalValue ( 3 , 2f );
		speedGood.AddIntervalValue ( 7 , 1f );
		YRInterval<float> balanceGood = new YRInterval<float> ( 0 , 10 , 30f );
		balanceGood.AddIntervalValue ( 3 , 20f );
		balanceGood.AddIntervalValue ( 7 , 10f );
		
		trickSpeedLossConfig.Add ( TrickSpeedAndBalanceLossClassification.GOOD , speedGood);
		trickBalanceLossConfig.Add ( TrickSpeedAndBalanceLossClassification.GOOD , balanceGood);
		
		YRInterval<float> speedNormal = new YRInterval<float> ( 0 , 10 , 3f );
		speedNormal.AddIntervalValue ( 5 , 2f );
		speedNormal.AddIntervalValue ( 9 , 1f );
		YRInterval<float> balanceNormal = new YRInterval<float> ( 0 , 10 , 30f );
		balanceNormal.AddIntervalValue ( 5 , 20f );
		balanceNormal.AddIntervalValue ( 9 , 10f );
		
		trickSpeedLossConfig.Add ( TrickSpeedAndBalanceLossClassification.NORMAL , speedNormal);
		trickBalanceLossConfig.Add ( TrickSpeedAndBalanceLossClassification.NORMAL , balanceNormal);

		// BAD starts one step higher than GOOD, at 4 and 40, so the loss is larger for the same
		// sum.
		YRInterval<float> speedBad = new YRInterval<float> ( 0 , 10 , 4f );
		speedBad.AddIntervalValue ( 3 , 3f );
		speedBad.AddIntervalValue ( 7 , 2f );
		YRInterval<float> balanceBad = new YRInterval<float> ( 0 , 10 , 40f );
		balanceBad.AddIntervalValue ( 3 , 30f );
		balanceBad.AddIntervalValue ( 7 , 20f );

		trickSpeedLossConfig.Add ( TrickSpeedAndBalanceLossClassification.BAD , speedBad);
		trickBalanceLossConfig.Add ( TrickSpeedAndBalanceLossClassification.BAD , balanceBad);



	}

	// -------------------
	// Score functions
	public float GetScorePoints( TrickPointClassification trickPointsClassification , int scoreSum ){
		// The dictionary indexer throws KeyNotFoundException for a classification with no table;
		// only HIGH, NORMAL and LOW have one. Sums below 0 take the first band and sums above 10
		// take the last.
		YRInterval<int> yRScoreClassification = trickPointsConfig [ trickPointsClassification];
		// The int sum widens to float for the lookup, and the int points widen to float on return.
		float score = yRScoreClassification.GetIntervalContent ( scoreSum );
		if (logScore)
						Debug.Log ("[SSS]Final score process :\n-Point Class : " + Enum.GetName (typeof(TrickPointClassification), trickPointsClassification) + " With " + scoreSum + "/10pts : " + score);
		return score;
	}

	// -------------------
	// Recover functions
	public float GetRecoverFactor( TrickRecoveryClassification trickRecoveryClassification , int scoreSum ){
		// Uses the same lookup as the points getter; only FAST, NORMAL and LONG are configured.
		YRInterval<float> yRRecoverClassification = trickRecoveryConfig [ trickRecoveryClassification];
		float recovery = yRRecoverClassification.GetIntervalContent ( scoreSum );
		if (logScore)
						Debug.Log ("[SSS]Final recovery process :\n-Recover Class : " + Enum.GetName (typeof(TrickRecoveryClassification), trickRecoveryClassification) + " With " + scoreSum + "/10pts : " + recovery.ToString ("0.0") + "x");
		return recovery;
	}

	// -------------------
	// SpeedLoss functions
	public float GetSpeedLoss( TrickSpeedAndBalanceLossClassification trickSpeedLossClassification, int scoreSum ){
		// Only GOOD, NORMAL and BAD are configured for speed loss.
		YRInterval<float> yRSpeedLossClassification = trickSpeedLossConfig [ trickSpeedLossClassification];
		float lossFactor = yRSpeedLossClassification.GetIntervalContent ( scoreSum );
		if (logScore)
						Debug.Log ("[SSS]Final speed loss process :\n-Speed Loss Class : " + Enum.GetName (typeof(TrickSpeedAndBalanceLossClassification), trickSpeedLossClassification) + " With " + scoreSum + "/10pts : " + lossFactor);
		return lossFactor;
	}

	// -------------------
	// Balance functions
	public float GetBalanceLoss( TrickSpeedAndBalanceLossClassification trickBalanceLossClassification , int scoreSum ){
		// Reads the balance table, which uses the same classification keys as the speed table.
		YRInterval<float> yRBalanceLossClassification = trickBalanceLossConfig [ trickBalanceLossClassification];
		float balanceFactor = yRBalanceLossClassification.GetIntervalContent ( scoreSum );
		if (logScore)
						Debug.Log ("[SSS] Final balance loss process :\n-Speed Loss Class : " + Enum.GetName (typeof(TrickSpeedAndBalanceLossClassification), trickBalanceLossClassification) + " With " + scoreSum + "/10pts : " + balanceFactor);
		return balanceFactor;
	}

}
