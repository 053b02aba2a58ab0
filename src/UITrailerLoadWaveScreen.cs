/*
 * Window that lists the XML files in ./Waves/ in a popup list and sends the chosen file's text to
 * the engine's loadWave. Refresh rebuilds the map from file name to path and the popup items. A
 * selection change resolves the chosen name to a path. Loading reads the whole file and resets the
 * engine. ClickOk calls OnOk before closing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class UITrailerLoadWaveScreen : UITrailerWindow {
	private string wavesFolderPath = "./Waves/";
	public Dictionary<string, string> waveFileList;
	public UILabel nbWave;

	private string selectedWavePath;

	public System.Action OnOk;
	public UIPopupList waveGrid;
	
	// Use this for initialization
	void Start () {
	
	}

	public void Open (System.Action OnOk) {
		this.OnOk = OnOk;
		base.Open ();
	}

	public void Refresh () {
		if (waveFileList == null) {
			waveFileList = new Dictionary<string, string>();
		} else {
			waveFileList.Clear();
		}
		
		// Only .xml files are listed, and the call throws if ./Waves/ is missing; OpenWavesFolder
		// creates that folder.
		foreach (string file in Directory.GetFiles(wavesFolderPath, "*.xml")) {
			string fileName = Path.GetFileName(file);
			if (waveFileList.ContainsKey(file))
				continue;
			waveFileList.Add(fileName, file);
		}
		
		FillWaveList ();
		
		nbWave.text = waveFileList.Count + " waves";
	}

	public void FillWaveList () {
		waveGrid.items.Clear ();
	    foreach (string fileName in waveFileList.Keys) {
			waveGrid.items.Add (fileName);
	    }
	}

	public void OpenWavesFolder () {
		// Check if Wave folder exists
		if(Directory.Exists(Path.GetFullPath(wavesFolderPath))) {
			Debug.Log ("Wave File Exists");
		} else { // Create Waves folder
			Debug.Log("Create Wave folder : " + Path.GetFullPath(wavesFolderPath));
			Directory.CreateDirectory(Path.GetFullPath(wavesFolderPath));
		}
		
		// Open Wave folder
		OpenFileBrowser.Open(Path.GetFullPath(wavesFolderPath));
	}

	public void SelectWave () {
		if (waveFileList == null) {
			waveFileList = new Dictionary<string, string>();
		} else {
			
			// A name missing from the map clears the path, so a later load does nothing.
			if (waveFileList.ContainsKey(waveGrid.selection)) {
				selectedWavePath = waveFileList[waveGrid.selection];
			} else {
				selectedWavePath = string.Empty;
			}
			
		}
	}

	public void LoadSelectedWave () {
		if(string.IsNullOrEmpty(selectedWavePath))
			return;
		// All arguments after the file text are fixed, except one from Random.Range(0, 3). That is
		// the int overload, which excludes its upper bound, so it yields 0, 1 or 2.
		YREngineController.Instance.engine.loadWave(File.ReadAllText(selectedWavePath),string.Empty, 0, 0f, 0, UnityEngine.Random.Range(0, 3), 0, 100.0f);
		YREngineController.Instance.engine.reset ();
	}

	public void Log () {
		if(waveFileList == null || waveFileList.Count == 0) {
			Debug.Log ("No Wave man");
			nbWave.text = "No wave found";
		} else {
			nbWave.text = waveFileList.Count + " wave(s) found";
			
			foreach (string wave in waveFileList.Values) {
				Debug.Log("Wave : " + wave);
			}
		}
	}

	public void ClickRefreshWaveList () {
		Refresh ();
	}

	public void OnWaveSelectionChange () {
		SelectWave ();
	}
	
	public void ClickOpenWavesFolder () {
		OpenWavesFolder ();
	}
	
	public void ClickOk () {
		if (OnOk != null) {
			OnOk();
		}
		Close ();
	}
	
	public void ClickLoadSelectedWave () {
		LoadSelectedWave ();
	}
}
