/*
 * Keeps a table of timing thresholds paired by index with localization keys, plus an indication
 * cap and three colour start values. ToJson writes the table as one object whose keys are the
 * timings as text and whose values are the localization keys. InitFromJson clears both lists and
 * rebuilds them from that object.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrickTimingsGlobalConfigs : GlobalConfigSection
{
	public List<float> timings = new List<float>();
	public List<string> localKeys = new List<string>();

	public float maxTimingForIndication = 75;

	public int startRedTiming;
	public int startOrangeTiming = 50;
	public int startGreenTiming = 75;
    
	public override JSONObject ToJson()
	{
		JSONObject jsonContainer = new JSONObject();

		JSONObject jsonTimings = new JSONObject();
		// Reads localKeys at every index of timings, so localKeys needs at least as many entries.
		for(int i = 0, iCount = timings.Count; i < iCount; ++i)
		{
			// A timing becomes a key, for example 50 gives "50"; two equal timings would give the
			// same key.
			jsonTimings.AddField(timings[i].ToString(), localKeys[i]);
		}
		jsonContainer.AddField ("timingClassifications", jsonTimings);

		jsonContainer.AddField ("maxTimingForIndication", maxTimingForIndication);

		JSONObject jsonTimingsColors = new JSONObject();
		jsonTimingsColors.AddField ("startRedTiming", startRedTiming);
		jsonTimingsColors.AddField ("startOrangeTiming", startOrangeTiming);
		jsonTimingsColors.AddField ("startGreenTiming", startGreenTiming);
		jsonContainer.AddField ("timingsColors", jsonTimingsColors);

		return jsonContainer;
	}

	public override void InitFromJson(JSONObject json)
	{
		ImportClassification(json.GetField("timingClassifications"));
		// Gets the whole object because maxTimingForIndication is written at the top level, not
		// nested.
		ImportIndication(json);
		ImportColors(json.GetField("timingsColors"));
	}

	private void ImportClassification(JSONObject json)
	{
		timings.Clear();
		localKeys.Clear();

		Dictionary<string, string> dictBestScores = json.ToDictionary();
		foreach (System.Object obj in dictBestScores)
		{
			var item = (System.Collections.Generic.KeyValuePair<string, string>) obj;
			timings.Add(float.Parse(item.Key));
			localKeys.Add(item.Value);
		}

	}

	private void ImportIndication(JSONObject json)
	{
		json.GetField(ref maxTimingForIndication, "maxTimingForIndication");
	}

	private void ImportColors(JSONObject json)
	{
		json.GetField(ref startRedTiming, "startRedTiming");
		json.GetField(ref startOrangeTiming, "startOrangeTiming");
		json.GetField(ref startGreenTiming, "startGreenTiming");
	}
    
}
