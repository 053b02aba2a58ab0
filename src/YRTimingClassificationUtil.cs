/*
 * Turns a timing classification, given as the enum or as its integer value, into localized display
 * text.
 */
using System;
using System;
using UnityEngine;

public static class YRTimingClassificationUtil
{

	
	public static string convertYRTimingClassificationToText(YRTimingClassification yRTimingClassification){
		switch(yRTimingClassification){
		case YRTimingClassification.AMAZING: return Localization.Localize ("common_var_timing_amazing");
		case YRTimingClassification.BAD: return Localization.Localize ("common_var_timing_bad");
		case YRTimingClassification.GOOD: return Localization.Localize ("common_var_timing_good");
		// UNDEFINED and any other value log an error and fall back to the enum member name; for an
		// integer that names no member, Enum.GetName returns null.
		default:
			Debug.LogError ("YRTimingClassification not found");
			return Enum.GetName(typeof(YRTimingClassification),yRTimingClassification);
		}
	}

	public static string convertYRTimingClassificationToText(int enumIndex){
		return YRTimingClassificationUtil.convertYRTimingClassificationToText ((YRTimingClassification)enumIndex);

	}
}
