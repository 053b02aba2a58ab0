/*
 * Switches the app between normal, debug, trailer and full modes. It toggles the listed camera
 * ratio enforcers, flags on the shared AppParams, this object together with the debug label, and
 * which of three UI roots are active. Debug, trailer and full modes run the same steps and differ
 * only in the UI roots they show. Normal mode also resets engine speed, start wave and the remote
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoDebugDestroyer : MonoBehaviour
{
	// === PUBLIC VARS ==============================================================================
	public AppParams appParams;
	public List<GameObject> destroyList;
	public List<CameraRatioEnforcer> ratioEnforcerCams;
	public GameObject labelDebug;

	public GameObject gameplayUI;
	public GameObject debugUI;
	public GameObject trailerUI;






	// === PRIVATE METHODS ==========================================================================
	private void EnableDebugGOs()
	{
		gameObject.SetActive(true);
		labelDebug.SetActive(true);
	}

	private void DisableDebugGOs()
	{
		gameObject.SetActive(false);
		labelDebug.SetActive(false);
	}

	private void desEnforceCams()
	{
		foreach (CameraRatioEnforcer cameraRatioEnforcer in ratioEnforcerCams) 
		{
			cameraRatioEnforcer.enabled = false;
		}
	}

	private void EnforceCams()
	{
		foreach (CameraRatioEnforcer cameraRatioEnforcer in ratioEnforcerCams) 
		{
			cameraRatioEnforcer.enabled = true;
		}
	}


	/// <summary>
	/// Every mode sets all three roots, so the result never depends on the mode that was active
	/// before.
	/// </summary>
	private void SetActiveUI(bool gameplay, bool debug, bool trailer)
	{
		gameplayUI.SetActive( gameplay );
		debugUI.SetActive( debug );
		trailerUI.SetActive( trailer );
	}


	// === PUBLIC METHODS ===========================================================================
	public void SetDebugMode()
	{
		desEnforceCams();
		appParams.engineOnly = true;
		appParams.ignoreLockedTricks = true;
		EnableDebugGOs();

		SetActiveUI( true, true, false);
	}

	public void SetNormalMode()
	{
		EnforceCams();
		appParams.engineOnly = false;
		appParams.engineSpeed = 1.0f;
		appParams.startWaveID = string.Empty;
		appParams.remote = false;
		appParams.ignoreLockedTricks = false;
		DisableDebugGOs();

		// Normal mode shows only the gameplay UI.
		SetActiveUI( true, false, false);
	}

	public void SetTrailerMode()
	{
		desEnforceCams();
		appParams.engineOnly = true;
		appParams.ignoreLockedTricks = true;
		EnableDebugGOs();

		SetActiveUI( false, false, true);
	}

	public void SetFullMode()
	{
		desEnforceCams();
		appParams.engineOnly = true;
		appParams.ignoreLockedTricks = true;
		EnableDebugGOs();

		SetActiveUI( true, true, true);
	}
}
