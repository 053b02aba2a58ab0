/*
 * Builds localization keys for bad-timing messages from a timing factor and a sign; for example, a
 * negative sign with SPEED gives Gameplay_Bad_Timing_below_speed. The factor names are filled on
 * first use and kept after that.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class YRTrickTimingReport{

	private static Dictionary<YRTimingFactorType,string> timingFactorTypes;
	private static string below = "below";
	private static string above = "above";

	public static string GetTimingReportKey(YRTimingFactorType type, float sign){
		if (timingFactorTypes == null) {
			PopulateList();		
		}
		// A zero sign and a positive sign both give above.
		string prefix = (sign < 0) ? below : above;

		if (timingFactorTypes.ContainsKey (type)) {
			prefix += "_" + timingFactorTypes[type];
			return "Gameplay_Bad_Timing_" + prefix;
		}
		// A factor missing from the name list gives an empty string instead of a key.
		return String.Empty;
	}

	
	private static void PopulateList() {
		timingFactorTypes = new Dictionary<YRTimingFactorType, string> ();
		
		timingFactorTypes.Add (YRTimingFactorType.HOLLOW , "hollow");
		timingFactorTypes.Add (YRTimingFactorType.SPEED , "speed");
		timingFactorTypes.Add (YRTimingFactorType.ANGLE , "angle");
		timingFactorTypes.Add (YRTimingFactorType.POSE , "pose");
		timingFactorTypes.Add (YRTimingFactorType.HEIGHT , "height");
	}
	
}
