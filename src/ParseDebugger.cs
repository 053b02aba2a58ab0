/*
 * Debug helper that sends data to Parse on key presses. A saves a Debug object with the elapsed
 * time and platform, and L queries SpotResult rows with SpotID 0 and logs each score. Saves and
 * the query run asynchronously and report their outcome in continuations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using System.Threading.Tasks;

public class ParseDebugger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.A))
			SendDebug();
		if (Input.GetKeyDown(KeyCode.L))
			QuerySpotScores ();
	}

	/// <summary>
	/// Runs only in the iOS player; each crash report becomes its own CrashLog object holding its
	/// time and text.
	/// </summary>
	private void		SendCrashInfo()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer)
			return;

		CrashReport[] reports = CrashReport.reports;
		foreach (CrashReport report in reports)
		{
			var Log = new ParseObject("CrashLog");
			Log["Time"] = report.time;
			Log["Log"] = report.text;
		
			// The catch covers only exceptions thrown while starting the save; asynchronous
			// failures appear as a faulted or canceled task in the continuation.
			try
			{
				Task w = Log.SaveAsync().ContinueWith(t =>
				                                      {
					if (t.IsCanceled || t.IsFaulted)
						Debug.LogError("Crash send FAILED");
					else
						Debug.Log("Crash send SUCCESS");
					
				});
			}
			catch
			{
				Debug.LogError("ERREUR TASK");
			}
		}
	}

	private void		SendDebug()
	{
		ParseObject				Score = new ParseObject("Debug");
		// Whole seconds since startup, truncated: a time of 12.7 is stored as 12.
		Score["Value"] = (int)Time.time;
		Score["Sender"] = Application.platform.ToString();
		
		Debug.Log ("[ParseDebugger] Sending a ParseObject !");
		try
		{
			Task w = Score.SaveAsync().ContinueWith(t =>
			                                        {
				if (t.IsCanceled || t.IsFaulted)
					Debug.LogError("DEBUG TASK HAS FAILED");
				else
					Debug.Log("DEBUG TASK SUCCESS");
			});
		}
		catch
		{
			Debug.LogError ("ERREUR TASK");
		}
	}
	
	
	private void		QuerySpotScores()
	{

		Debug.Log ("SENDING QUERY FOR SPOTS");
		ParseQuery<ParseObject> query = ParseObject.GetQuery("SpotResult")
			.WhereEqualTo ("SpotID", 0);

		query.FindAsync().ContinueWith(t =>
		{
			if (t.IsFaulted || t.IsCanceled)
			{
				Debug.LogError("QUERY FAULTED");
				return;
			}
						
			IEnumerable<ParseObject> Results = t.Result;
			// Each row is copied into a SpotResult, with Challenge0 to Challenge4 written to
			// indices 0 to 4; only the score is logged.
			foreach (ParseObject res in Results)
			{
				SpotResult		local = new SpotResult();
				local.SpotUniqueID = res.Get<int>("SpotID");

				local.Score = res.Get<int>("Score");
				local.Stars = res.Get<int>("Stars");
				local.Challenges[0] = res.Get<bool>("Challenge0");
				local.Challenges[1] = res.Get<bool>("Challenge1");
				local.Challenges[2] = res.Get<bool>("Challenge2");
				local.Challenges[3] = res.Get<bool>("Challenge3");
				local.Challenges[4] = res.Get<bool>("Challenge4");
				
				Debug.Log ("QUERYSPOTSCORES : " + local.Score);
			}

		});

	}
	
}
