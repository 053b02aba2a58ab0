/*
 * Turns a count of seconds into an hh:mm:ss string, padding each field to at least two digits.
 */
using UnityEngine;


public class DateTimeToString : MonoBehaviour {

	public static string GetStringFromSeconds (int secondsToConvert) {
		
		int totalSeconds = secondsToConvert;
		
		// Hours do not wrap at 24, so 90061 seconds gives 25:01:01.
		int hrs = (totalSeconds / 3600);
		int min = (totalSeconds / 60) % 60;
		int sec = (totalSeconds % 60);
		
		string secStr = sec.ToString ();
		string minStr;
		if (min < 10) minStr = "0" + min.ToString (); else minStr = min.ToString ();
		string hrsStr;
		if (hrs < 10) hrsStr = "0" + hrs.ToString (); else hrsStr = hrs.ToString ();
		
		if (secStr.Length == 1) secStr = "0" + secStr;
		
		return hrsStr + ":" + minStr + ":" + secStr;
	}
}
