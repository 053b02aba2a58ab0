/*
 * Maps UI button events to UISceneController calls. Each handler only logs, if at all, and
 * delegates, so sceneController must be assigned.
 */
using UnityEngine;

public class UITrailerActionDispatcher : MonoBehaviour {
	public UISceneController sceneController;
	
	public void PressSkyButton () {
		sceneController.OpenSkyScreen ();
	}

	/// <summary>
	/// Opens the sun color picker through SelectSunColor, which first closes the sky screen.
	/// </summary>
	public void ClickSkyColor () {
		sceneController.SelectSunColor ();
	}
	
	public void ClickWaveMainColor () {
		Debug.Log("Click Wave Main Color");
		sceneController.SelectWaveMainColor();
	}
	
	public void ClickWaveReflectColor () {
		Debug.Log ("Click Wave Reflec Color");
		sceneController.SelectWaveReflectColor();
	}
	
	public void ClickWaveSpecColor () {
		Debug.Log ("Click Wave Spec Color");
		sceneController.SelectWaveSpecColor();
	}
	
	public void ClickWaveFlatColor () {
		Debug.Log ("Click Wave Flat Color");
		sceneController.SelectWaveFlatColor ();
	}
	
	public void ClickWaveBottomColor () {
		Debug.Log ("Click Wave Bottom Color");
		sceneController.SelectWaveBottomColor ();
	}
	
	public void ClickWaveLipColor () {
		Debug.Log ("Click Wave Lip Color");		
		sceneController.SelectWaveLipColor();
	}

	public void OnClickExportData () {
		Debug.Log ("Click Export data");
		sceneController.ExportData ();
	}
}
