/*
 * Works only on iOS players; on other platforms Awake removes the component. When the device is
 * online at Start, each stored Unity crash report is sent to Parse Analytics as a "crash" event
 * with its time and text. The report is then deleted from the device.
 */
using UnityEngine;

public class CrashManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			Destroy (this);
		}
	}
	void Start () {
		if (ConnexionState.IsOnline){
			ReportCrashToParse();
		}
	}

	void ReportCrashToParse () {
		CrashReport[] reports = CrashReport.reports;
		foreach (CrashReport report in reports) {
			var metrics = new System.Collections.Generic.Dictionary<string, string> {
				{"time", (report.time.ToString())}, {"text", report.text},
			};
			Parse.ParseAnalytics.TrackEventAsync("crash", metrics);
			report.Remove();
		}
	}

}
