using UnityEngine;
using System.Collections.Generic;

public static class YRTrickClassification {

	private static  List<float> timings;
	private static  List<string> classifications;
    private static TrickTimingsGlobalConfigs trickTimingsConfigs;

	/// <summary>
	/// Inserts the timing into a copy of the sorted thresholds and returns the label of the band
	/// just below it. With thresholds 0, 0.5 and 1, a timing of 0.7 sorts to index 2 and gets label
	/// 1. A timing equal to a threshold lands in the lower band, except the lowest threshold, which
	/// gets the lowest label. A timing below every threshold
	/// gives index -1, which the list indexer rejects.
	/// </summary>
	public static string GetTrickClassificationName(float timing){
		if(timings == null){
            PopulateList();
		}
		List<float> tmpTimings = new List<float>(YRTrickClassification.timings);
		tmpTimings.Add(timing);
		tmpTimings.Sort();
        int index = tmpTimings.IndexOf(timing);
        if(index == 0 && timing == timings[0]){
            index = 1;
        }
        return classifications[index - 1];
	}

    /// <summary>
    /// The lists are loaded lazily from the global config. The timings must already be ascending
    /// and aligned one-to-one with localKeys, because labels are looked up by sorted position.
    /// </summary>
    private static void PopulateList(){
	    timings = new List<float>();
		classifications = new List<string>();

        trickTimingsConfigs = GlobalConfigs.Instance.trickTimingsConfigs;
        // From here on, both fields refer to the config's own lists, so adding values would change
        // the config itself.
        timings = trickTimingsConfigs.timings;
        classifications = trickTimingsConfigs.localKeys;
	}

	private static void AddClassificationsValue(float timing, string classification){
        timings.Add(timing);
        classifications.Add(classification);
    }
}
