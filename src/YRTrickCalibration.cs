/*
 * Classifies a trick's start conditions as BAD, GOOD or AMAZING and maps a 0–10 score sum to a
 * final classification. At construction, YRTrickCalibration fills one YRInterval table for each
 * kind of angle, speed, height, wave breaking and hollow, and after that it only reads them.
 * YRInterval is the step lookup these tables share: it returns the content of the band a value
 * falls in. YRTrickColorByTiming uses the same sort-and-position lookup on its own lists to pick a
 * color for a timing value, and fills those lists from global configs on first use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class YRTrickCalibration  {

	/// <summary>
	/// Weights rank the classifications, with UNDEFINED far below BAD.
	/// </summary>
	private Dictionary < YRTimingClassification , int > classificationWeight;
	private YRInterval<YRTimingClassification> finalTrickClassification;
	private Dictionary<TrickRiderAngleClassification , YRInterval<YRTimingClassification>> riderAngleConfig;
	private Dictionary<TrickRiderSpeedClassification , YRInterval<YRTimingClassification>> riderSpeedConfig;
	private Dictionary<TrickRiderHeightClassification , YRInterval<YRTimingClassification>> riderHeightConfig;
	private Dictionary<TrickWaveBreakingClassification , YRInterval<YRTimingClassification>> waveBreakingConfig;
	private Dictionary<TrickWaveHollowClassification , YRInterval<YRTimingClassification>> waveHollowConfig;

	// -------------------
	// Classification Configs
	public YRTrickCalibration(){
		ConfigAllClassification ();
	}

	private void ConfigAllClassification(){
		ConfigClassificationWeight ();
		ConfigFinalTrickClassification ();
		ConfigRiderAngleClassification ();
		ConfigRiderSpeedClassification ();
		ConfigRiderHeightClassification ();
		ConfigWaveBreakingClassification ();
		ConfigWaveHollowClassification ();
	}

	private void ConfigClassificationWeight(){
		classificationWeight = new Dictionary<YRTimingClassification, int>();
		
		classificationWeight.Add (YRTimingClassification.UNDEFINED ,-100);
		classificationWeight.Add (YRTimingClassification.BAD ,0);
		classificationWeight.Add (YRTimingClassification.GOOD ,1);
		classificationWeight.Add (YRTimingClassification.AMAZING ,2);

	}

	private void ConfigFinalTrickClassification(){
		// Score sums 0–4 give BAD, 5–7 give GOOD, and 8 or more give AMAZING; for example, 7 sorts
		// between 5 and 8 and takes GOOD.
		finalTrickClassification = new YRInterval<YRTimingClassification>(0f, 10f, YRTimingClassification.BAD);
		finalTrickClassification.AddIntervalValue (5f, YRTimingClassification.GOOD);
		finalTrickClassification.AddIntervalValue (8f, YRTimingClassification.AMAZING);

	}

	private void ConfigRiderAngleClassification(){
		riderAngleConfig = new Dictionary<TrickRiderAngleClassification, YRInterval<YRTimingClassification>>();
		// Angles run from -45 to 45; for MAX, any angle below 30 is BAD.
		YRInterval<YRTimingClassification> max = new YRInterval<YRTimingClassification>(-45f, 45f , YRTimingClassification.BAD);
		max.AddIntervalValue (30f, YRTimingClassification.GOOD);
		max.AddIntervalValue (40f, YRTimingClassification.AMAZING);
		riderAngleConfig.Add(TrickRiderAngleClassification.MAX, max);

		YRInterval<YRTimingClassification> up = new YRInterval<YRTimingClassification> (-45f, 45 , YRTimingClassification.BAD);
		up.AddIntervalValue (10f, YRTimingClassification.GOOD);
		up.AddIntervalValue (30f, YRTimingClassification.AMAZING);
		riderAngleConfig.Add(TrickRiderAngleClassification.UP, up);
		
		// HORIZONTAL rewards angles near zero: 0 sorts between -10 and 10 and gives AMAZING, while
		// 20 gives GOOD and 40 gives BAD.
		YRInterval<YRTimingClassification> horizontal = new YRInterval<YRTimingClassification>(-45f, 45, YRTimingClassification.BAD);
		horizontal.AddIntervalValue (-35f, YRTimingClassification.GOOD);
		horizontal.AddIntervalValue (-10f, YRTimingClassification.AMAZING);
		horizontal.AddIntervalValue (10f, YRTimingClassification.GOOD);
		horizontal.AddIntervalValue (35f, YRTimingClassification.BAD);
		riderAngleConfig.Add(TrickRiderAngleClassification.HORIZONTAL, horizontal);
	}

	private void ConfigRiderSpeedClassification(){
		riderSpeedConfig = new Dictionary<TrickRiderSpeedClassification, YRInterval<YRTimingClassification>> ();
		// Speed values are on a 0 to 1 scale; for MAX, 0.85 is GOOD and 0.9 or more is AMAZING.
		YRInterval<YRTimingClassification> max = new YRInterval<YRTimingClassification>(0f, 1f, YRTimingClassification.BAD);
		max.AddIntervalValue (0.8f, YRTimingClassification.GOOD);
		max.AddIntervalValue (0.9f, YRTimingClassification.AMAZING);
		riderSpeedConfig.Add(TrickRiderSpeedClassification.MAX, max);
		
		YRInterval<YRTimingClassification> fast = new YRInterval<YRTimingClassification>(0f, 1f, YRTimingClassification.BAD);
		fast.AddIntervalValue (0.6f, YRTimingClassification.GOOD);
		fast.AddIntervalValue (0.8f, YRTimingClassification.AMAZING);
		riderSpeedConfig.Add(TrickRiderSpeedClassification.FAST, fast);
		
		// NORMAL peaks in the middle: 0.5 gives AMAZING, while 0.1 and 0.9 both give BAD.
		YRInterval<YRTimingClassification> normal = new YRInterval<YRTimingClassification>(0f, 1f, YRTimingClassification.BAD);
		normal.AddIntervalValue (0.15f, YRTimingClassification.GOOD);
		normal.AddIntervalValue (0.4f, YRTimingClassification.AMAZING);
		normal.AddIntervalValue (0.6f, YRTimingClassification.GOOD);
		normal.AddIntervalValue (0.85f, YRTimingClassification.BAD);
		riderSpeedConfig.Add(TrickRiderSpeedClassification.NORMAL, normal);

	}

	private void ConfigRiderHeightClassification(){
		riderHeightConfig = new Dictionary<TrickRiderHeightClassification, YRInterval<YRTimingClassification>>();
		YRInterval<YRTimingClassification> max = new YRInterval<YRTimingClassification>(0f, 1f, YRTimingClassification.BAD);
		max.AddIntervalValue (0.8f, YRTimingClassification.GOOD);
		max.AddIntervalValue (0.9f, YRTimingClassification.AMAZING);
		riderHeightConfig.Add(TrickRiderHeightClassification.MAX, max);
		
		YRInterval<YRTimingClassification> top = new YRInterval<YRTimingClassification>(0f, 1f, YRTimingClassification.BAD);
		top.AddIntervalValue (0.6f, YRTimingClassification.GOOD);
		top.AddIntervalValue (0.8f, YRTimingClassification.AMAZING);
		riderHeightConfig.Add(TrickRiderHeightClassification.TOP, top);
		
		// MIDDLE uses the same bands as the NORMAL speed table.
		YRInterval<YRTimingClassification> middle = new YRInterval<YRTimingClassification>(0f, 1f, YRTimingClassification.BAD);
		middle.AddIntervalValue (0.15f, YRTimingClassification.GOOD);
		middle.AddIntervalValue (0.4f, YRTimingClassification.AMAZING);
		middle.AddIntervalValue (0.6f, YRTimingClassification.GOOD);
		middle.AddIntervalValue (0.85f, YRTimingClassification.BAD);
		riderHeightConfig.Add(TrickRiderHeightClassification.MIDDLE, middle);
	}

	private void ConfigWaveBreakingClassification(){
		waveBreakingConfig = new Dictionary<TrickWaveBreakingClassification, YRInterval<YRTimingClassification>>();
		// Breaking and hollow tables run from 0 to 5; BREAKING is AMAZING only from 3.25 up to
		// 3.75.
		YRInterval<YRTimingClassification> breaking = new YRInterval<YRTimingClassification>(0f, 5f, YRTimingClassification.BAD);
		breaking.AddIntervalValue (3f, YRTimingClassification.GOOD);
		breaking.AddIntervalValue (3.25f, YRTimingClassification.AMAZING);
		breaking.AddIntervalValue (3.75f, YRTimingClassification.GOOD);
		breaking.AddIntervalValue (4f, YRTimingClassification.BAD);
		waveBreakingConfig.Add(TrickWaveBreakingClassification.BREAKING, breaking);
		
		YRInterval<YRTimingClassification> curl = new YRInterval<YRTimingClassification>(0f, 5f, YRTimingClassification.BAD);
		curl.AddIntervalValue (2.25f, YRTimingClassification.GOOD);
		curl.AddIntervalValue (2.75f, YRTimingClassification.AMAZING);
		curl.AddIntervalValue (3.75f, YRTimingClassification.GOOD);
		curl.AddIntervalValue (4.25f, YRTimingClassification.BAD);
		waveBreakingConfig.Add(TrickWaveBreakingClassification.CURL, curl);
		
		YRInterval<YRTimingClassification> flat = new YRInterval<YRTimingClassification>(0f, 5f, YRTimingClassification.BAD);
		flat.AddIntervalValue (0.75f, YRTimingClassification.GOOD);
		flat.AddIntervalValue (2f, YRTimingClassification.AMAZING);
		flat.AddIntervalValue (3f, YRTimingClassification.GOOD);
		flat.AddIntervalValue (3.75f, YRTimingClassification.BAD);
		waveBreakingConfig.Add(TrickWaveBreakingClassification.FLAT, flat);

	}

	private void ConfigWaveHollowClassification(){
		waveHollowConfig = new Dictionary<TrickWaveHollowClassification, YRInterval<YRTimingClassification>>();
		// HIGH has no closing BAD band, so values of 4.75 and above stay GOOD.
		YRInterval<YRTimingClassification> high = new YRInterval<YRTimingClassification>(0f, 5f, YRTimingClassification.BAD);
		high.AddIntervalValue (4f, YRTimingClassification.GOOD);
		high.AddIntervalValue (4.25f, YRTimingClassification.AMAZING);
		high.AddIntervalValue (4.75f, YRTimingClassification.GOOD);
		waveHollowConfig.Add(TrickWaveHollowClassification.HIGH, high);
		
		YRInterval<YRTimingClassification> medium = new YRInterval<YRTimingClassification>(0f, 5f, YRTimingClassification.BAD);
		medium.AddIntervalValue (3f, YRTimingClassification.GOOD);
		medium.AddIntervalValue (3.5f, YRTimingClassification.AMAZING);
		medium.AddIntervalValue (4.5f, YRTimingClassification.GOOD);
		waveHollowConfig.Add(TrickWaveHollowClassification.MEDIUM, medium);
		
		YRInterval<YRTimingClassification> normal = new YRInterval<YRTimingClassification>(0f, 5f, YRTimingClassification.BAD);
		normal.AddIntervalValue (1.25f, YRTimingClassification.GOOD);
		normal.AddIntervalValue (2.5f, YRTimingClassification.AMAZING);
		normal.AddIntervalValue (3.5f, YRTimingClassification.GOOD);
		normal.AddIntervalValue (4.75f, YRTimingClassification.BAD);
		waveHollowConfig.Add(TrickWaveHollowClassification.NORMAL, normal);

	}
	// ------------------

	public YRTimingClassification GetTrickClassification ( YRTrickName trickName , float riderAngle ,float riderSpeed , float riderHeight , float waveBreaking , float waveHollow ){
		List<YRTimingClassification> classificationList = new List<YRTimingClassification> ();
		Debug.Log ("TODO");
		return YRTimingClassification.UNDEFINED;

	}

	// -------------------
	// Angle  functions 
	public YRTimingClassification GetRiderAngleClassification( TrickRiderAngleClassification trickAngleType , float riderAngle ){
		// The table indexer throws KeyNotFoundException for an angle kind with no table, and the
		// same holds for each classification getter below.
		YRTimingClassification classification = riderAngleConfig[trickAngleType].GetIntervalContent(riderAngle);
		return classification;
	}

	// -------------------
	// Speed functions 
	public YRTimingClassification GetRiderSpeedClassification(  TrickRiderSpeedClassification trickSpeedType , float riderSpeed  ){
		YRTimingClassification classification = riderSpeedConfig [trickSpeedType].GetIntervalContent (riderSpeed);
		return classification;
	}

	// -------------------
	// Height functions 
	public YRTimingClassification GetRiderHeightClassification( TrickRiderHeightClassification trickHeightType , float riderHeight ){
		YRTimingClassification classification = riderHeightConfig [trickHeightType].GetIntervalContent (riderHeight);
		return classification;
	}

	// -------------------
	// WaveBreaking functions 
	public YRTimingClassification GetWaveBreakingClassification( TrickWaveBreakingClassification trickBreakingType , float waveBreaking ){
		YRTimingClassification classification = waveBreakingConfig [trickBreakingType].GetIntervalContent (waveBreaking);
		return classification;
	}

	// -------------------
	// WaveHollow functions 
	public YRTimingClassification GetWaveHollowClassification( TrickWaveHollowClassification trickHollowType , float waveHollow ){
		YRTimingClassification classification = waveHollowConfig [trickHollowType].GetIntervalContent (waveHollow);
		return classification;
	}

	// -------------------
	// General functions
	public int GetClassificationWeight( YRTimingClassification classification ){
		// Unmapped classifications get -1000, below even the -100 of UNDEFINED.
		if (classificationWeight.ContainsKey (classification)) {
			return classificationWeight[classification];
		}

		return -1000;
	}

	/// <summary>
	/// The int sum is widened to float for the lookup.
	/// </summary>
	public YRTimingClassification GetFinalClassification ( int scoreSum){
		return finalTrickClassification.GetIntervalContent (scoreSum);
	}

	private YRTimingClassification GetTrickFinalClassification(int classificationScore){
		YRTimingClassification yRTimingClassification = YRTimingClassification.UNDEFINED;
		// Out-of-range scores are only logged; the lookup still runs and gives BAD below zero and
		// AMAZING above ten.
		if (classificationScore < 0) {
			Debug.LogError("Classification score can't be less than zero");		
		} else if ( classificationScore > 10 ){
			Debug.LogError("Classification score can't be more than ten");		
		}
		yRTimingClassification = finalTrickClassification.GetIntervalContent (classificationScore);
		return yRTimingClassification;
	}

}
/// <summary>
/// A step lookup in which each breakpoint opens a band holding one content value, and that band
/// lasts until the next breakpoint. Breakpoints and contents live in two parallel lists in the
/// order they were added. The lookup uses a value's position among the sorted breakpoints as the
/// index into the contents, so breakpoints must be added in rising order for the bands to match.
/// </summary>
public class YRInterval<T> {
	public float minValue;
	public float maxValue;

	private List<float> intervals;
	private List<T> contents;

	public YRInterval(float min , float max , T first){
		// An empty or reversed range is logged and replaced by 0 to 1 before the first band is
		// added.
		if ( max <= min){
			Debug.LogError( "[YRInterval] - Invalid interval");
			min = 0;
			max = 1;
		}
		intervals = new List<float>();
		contents = new List<T>();
		minValue = min;
		maxValue = max;
		// The minimum is always the first breakpoint, so the first content covers the start of the
		// range.
		AddIntervalValue ( min, first );
	}

	public void AddIntervalValue( float value , T content ){
		// A breakpoint past the maximum is logged but still added.
		if ( value > maxValue ) {
			Debug.LogError( "[YRInterval] - value("+value+") > maxValue("+maxValue+") ");
		} 
		intervals.Add ( value );
		contents.Add ( content );
	}

	public T GetIntervalContent ( float value ){
		T valueFinal;
		// An exact breakpoint match returns the content of its own band.
		if (intervals.Contains (value)) {
			int index = intervals.IndexOf ( value );
			valueFinal = contents[ index ];
		} else {
			// Otherwise the value is inserted into a sorted copy and takes the content one slot
			// before it. With breakpoints 0, 2, 4, 6, 8, 10, a value of 5 lands at slot 3 and
			// takes content 2. Values below the first breakpoint clamp to slot 0, and values above
			// the last take the last content.
			List<float> tempIntervals = new List<float>(intervals);
			tempIntervals.Add (value);
			tempIntervals.Sort ();
			int index = Mathf.Max(0,tempIntervals.IndexOf (value) - 1);
			valueFinal = contents [ index ];
		}
		return valueFinal;
	}
}

public static class YRTrickColorByTiming{
	/// <summary>
	/// Parallel lists of timing breakpoints and their colors, filled on the first GetTrickColor
	/// call.
	/// </summary>
	private static List<float> timings;
	private static List<Color> colors;

	
	public static Color GetTrickColor(float timing){
		if (timings == null) {
			PopulateList ();		
		}
		// The timing is inserted into a sorted copy and takes the color of the breakpoint before
		// it. A timing equal to a breakpoint takes the color of the band below, because IndexOf
		// finds the earlier, equal breakpoint.
		List<float> tempTimings = new List<float> (timings);
		tempTimings.Add (timing);
		tempTimings.Sort ();
		return colors [tempTimings.IndexOf (timing) - 1];
	}
	
	private static void PopulateList() {
		timings = new List<float>();
		colors = new List<Color>();
		
		// Breakpoints come from global configs read once. The pair -1 and black opens the lowest
		// band, and the lookup assumes the red, orange and green start values rise in that order.
		TrickTimingsGlobalConfigs tempConfig = GlobalConfigs.Instance.trickTimingsConfigs;
		AddColorValue (-1f, Color.black);
		AddColorValue (tempConfig.startRedTiming , ColorSet.Instance.YRRed);
		AddColorValue (tempConfig.startOrangeTiming , ColorSet.Instance.YROrange);
		AddColorValue (tempConfig.startGreenTiming, ColorSet.Instance.YRGreen);

		
	}
	
	private static void AddColorValue( float timing , Color color ) {
		timings.Add (timing);
		colors.Add (color);

	}
	
	
}
