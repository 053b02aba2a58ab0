/*
 * On Start, builds a log with one default tube entry and shows its JSON in the assigned GUIText.
 */
using UnityEngine;

public class YRRunLogTest : MonoBehaviour {


	YRRunLog log;
	public GUIText logText;

	void Start () {

		log = new YRRunLog();

		GenerateFakeLog();
		PrintLog();
	}

	private void GenerateFakeLog(){

		log.AddTubeEntry(new YRTube());
	}


	private void PrintLog(){
		logText.text = log.GenerateCompleteLog();
	}
}
