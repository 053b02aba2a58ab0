/*
 * Window that lists the XML files in ./Colors/ in a popup list and loads the chosen one into the
 * wave shader. Refresh rebuilds a map from file name to path, along with the popup items. A
 * selection change looks the chosen name up in that map, so Refresh must run first. Loading wraps
 * the file text in a root element, passes it to the environment and resets the engine. ClickOk
 * calls OnOk before closing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class UITrailerLoadColorScreen : UITrailerWindow {
	private string colorsFolderPath = "./Colors/";
	/// <summary>
	/// Keys are file names shown in the popup, and values are the paths returned by
	/// Directory.GetFiles.
	/// </summary>
	public Dictionary<string, string> colorFileList;
	public UILabel nbColors;

	private string selectedColorPath;

	public System.Action OnOk;
	public UIPopupList colorGrid;
	
	// Use this for initialization
	void Start () {
	
	}

	public void Open (System.Action OnOk) {
		this.OnOk = OnOk;
		base.Open ();
	}

	public void Refresh () {
		if (colorFileList == null) {
			colorFileList = new Dictionary<string, string>();
		} else {
			colorFileList.Clear();
		}
		
		// Directory.GetFiles throws if ./Colors/ does not exist, and OpenColorsFolder creates that
		// folder.
		foreach (string file in Directory.GetFiles(colorsFolderPath, "*.xml")) {
			string fileName = Path.GetFileName(file);
			if (colorFileList.ContainsKey(file))
				continue;
			colorFileList.Add(fileName, file);
		}

		FillColorList ();
		
		nbColors.text = colorFileList.Count + " colors";
	}

	public void FillColorList () {
		colorGrid.items.Clear ();
		foreach (string fileName in colorFileList.Keys) {
			colorGrid.items.Add (fileName);
		}
	}

	public void OpenColorsFolder () {
		// Check if color folder exists
		if(Directory.Exists(Path.GetFullPath(colorsFolderPath))) {
			Debug.Log ("Color File Exists");
		} else { // Create Color folder
			Debug.Log("Create Color folder : " + Path.GetFullPath(colorsFolderPath));
			Directory.CreateDirectory(Path.GetFullPath(colorsFolderPath));
		}
		
		// Open Color folder
		OpenFileBrowser.Open(Path.GetFullPath(colorsFolderPath));
	}

	public void SelectColor () {
			// A null map means Refresh has not run, so the map is created empty and the previous
			// selection is kept.
			if (colorFileList == null) {
				colorFileList = new Dictionary<string, string> ();
			} else {

				if (colorFileList.ContainsKey (colorGrid.selection)) {
					selectedColorPath = colorFileList [colorGrid.selection];
				} else {
					// An unknown name clears the path, which makes LoadSelectedColor return
					// without loading.
					selectedColorPath = string.Empty;
				}

			}
	}

	public void LoadSelectedColor () {
		if(string.IsNullOrEmpty(selectedColorPath))
			return;

		// Wrapping in <root> gives the contents a single top element, so a file holding sibling
		// elements, like the exported fragment, still forms one XML document.
		string wrapped = "<root>" + File.ReadAllText(selectedColorPath) + "</root>";

		Debug.Log ("XML : " + wrapped);

		YREnvironment.Instance.LoadWaveShaderInfoLite(wrapped);
		YREngineController.Instance.engine.reset ();
	}

	public void Log () {
		if(colorFileList == null || colorFileList.Count == 0) {
			Debug.Log ("No Color man");
			nbColors.text = "No color found";
		} else {
			nbColors.text = colorFileList.Count + " color(s) found";
			foreach (string color in colorFileList.Values) {
				Debug.Log ("Color : " + color);
			}
		}
	}

	public void ClickRefreshColorList () {
		Refresh ();
	}

	public void OnColorSelectionChange () {
		SelectColor ();
	}
	
	public void ClickOpenColorsFolder () {
		OpenColorsFolder ();
	}

	public void ClickOk () {
		if (OnOk != null) {
			OnOk();
		}
		Close ();
	}

	public void ClickLoadSelectedColor () {
		LoadSelectedColor ();
	}
}
