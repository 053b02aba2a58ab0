/*
 * Window that shows skybox textures as clickable tiles in two grids. Built-in textures come from
 * Resources/SkyBoxesTextures, and images come from the ./Sky/ folder. Refresh clears the previous
 * folder tiles and textures, requests a load for every folder file and rebuilds the built-in grid.
 * Each finished load reaches AddOneSky, which adds one tile. Clicking a tile sends SelectSky,
 * which puts that tile's texture on testSkyMaterial and assigns the material to the environment's
 * sky.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class UITrailerLoadSkyScreen : UITrailerWindow {
	private string skiesFolderPath = "./Sky/";
	/// <summary>
	/// Maps file name to path for every file in ./Sky/, whatever its extension.
	/// </summary>
	public Dictionary<string, string> skyFileList;
	public UILabel nbSky;

	public string selectedSkyName { get; set; }

	public System.Action OnOk;
	public UIGrid builtInGrid;
	public UIGrid loadedGrid;
	public List<Texture2D> builtInSkies;
	public List<Texture2D> folderSkies;

	public GameObject skyItemModel;

	public List<GameObject> builtInSkiesGO;
	public List<GameObject> folderSkiesGO;

	public Material testSkyMaterial;

	// Use this for initialization
	void Start () {
		if(builtInSkies == null) {
			builtInSkies = new List<Texture2D>();
		}
		
		if(folderSkies == null) {
			folderSkies = new List<Texture2D>();
		}
		
		if(builtInSkiesGO == null) {
			builtInSkiesGO = new List<GameObject>();
		}
		
		if(folderSkiesGO == null) {
			folderSkiesGO = new List<GameObject>();
		}
	}

	public void Open (System.Action OnOk) {
		this.OnOk = OnOk;
		base.Open ();
	}

	// Takes the tiles out of their grid before destroying them, and empties the list.
	private void DestroyTiles (List<GameObject> tiles) {
		foreach (GameObject go in tiles) {
			if (go != null) {
				// Destroy only takes effect after the current frame, so detaching first removes
				// the tile from the grid's children right away.
				go.transform.parent = null;
				Destroy(go);
			}
		}
		tiles.Clear();
	}

	public void Refresh () {
		Debug.Log ("Refresh");
		if (skyFileList == null) {
			skyFileList = new Dictionary<string, string>();
		} else {
			skyFileList.Clear();
			DestroyTiles(folderSkiesGO);
			foreach (Texture2D tex in folderSkies) {
				// A folder texture still shown by testSkyMaterial is kept so the current sky is
				// not destroyed, and the other textures are freed.
				if (tex != null && (testSkyMaterial == null || testSkyMaterial.mainTexture != tex)) {
					Destroy(tex);
				}
			}
			folderSkies.Clear();
		}
		
		// The first Refresh takes the null branch, so nothing is cleared then. GetFiles has no
		// filter, so every file is requested, and it throws if ./Sky/ is missing.
		foreach (string file in Directory.GetFiles(skiesFolderPath)) {
			string fileName = Path.GetFileName(file);
			if (skyFileList.ContainsKey(file))
				continue;
			skyFileList.Add(fileName, file);
			// Tiles for these files are not made here; AddOneSky adds each one when its result
			// arrives.
			SimpleDownloader.Instance.Load("file://" + Path.GetFullPath(file), AddOneSky);
			
		}
		
		FillSkyList ();
	}
	
	public void FillSkyList () {
		Texture2D[] skies = Resources.LoadAll<Texture2D>("SkyBoxesTextures");
		// Built-in tiles are destroyed and rebuilt from scratch on every call.
		DestroyTiles(builtInSkiesGO);
		
		foreach (Texture2D sky in skies) {
			
			Debug.Log(sky.name);
			
			GameObject skyItem = GameObject.Instantiate (skyItemModel) as GameObject;
			skyItem.GetComponent<UITexture>().mainTexture = sky;
			// Each tile's button sends SelectSky to this object when clicked.
			skyItem.GetComponent<UIButtonMessage>().target = gameObject;
			skyItem.GetComponent<UIButtonMessage>().functionName = "SelectSky";
			skyItem.transform.parent = builtInGrid.transform;
			builtInSkiesGO.Add(skyItem);
			// Position, rotation and scale are set after parenting, so they are relative to the
			// grid.
			skyItem.transform.localPosition = new Vector3(0, 0, -1);
			skyItem.transform.localRotation = Quaternion.identity;
			skyItem.transform.localScale = new Vector3(50, 50, 1);
		}
		
		builtInGrid.Reposition ();
	}

	public void AddOneSky (WWW skyData) {
		Texture2D tex2D = skyData.texture;
		folderSkies.Add(tex2D);
		// The texture is named after the URL's file name, for example dawn.jpg, and SelectSky
		// reads that name back.
		tex2D.name = Path.GetFileName(skyData.url);
		
		FillAddedSkyList (tex2D);
	}

	public void FillAddedSkyList (Texture2D t) {
		Debug.Log (t.name);

		GameObject skyItem = GameObject.Instantiate (skyItemModel) as GameObject;
		skyItem.GetComponent<UITexture>().mainTexture = t;
		skyItem.GetComponent<UIButtonMessage>().target = gameObject;
		skyItem.GetComponent<UIButtonMessage>().functionName = "SelectSky";
		skyItem.transform.parent = loadedGrid.transform;
		folderSkiesGO.Add(skyItem);
		skyItem.transform.localPosition = new Vector3(0, 0, -1);
		skyItem.transform.localRotation = Quaternion.identity;
		skyItem.transform.localScale = new Vector3(50, 50, 1);
		loadedGrid.Reposition();
	}

	public void OpenSkiesFolder () {
		// Check if Sky folder exists
		if(Directory.Exists(Path.GetFullPath(skiesFolderPath))) {
			Debug.Log ("Sky File Exists");
		} else { // Create Sky folder
			Debug.Log("Create Sky folder : " + Path.GetFullPath(skiesFolderPath));
			Directory.CreateDirectory(Path.GetFullPath(skiesFolderPath));
		}
		
		// Open Sky folder
		OpenFileBrowser.Open(Path.GetFullPath(skiesFolderPath));
	}

	public void SelectSky () {
		// If the map was never built, the call only creates it and selects nothing.
		if (skyFileList == null) {
			skyFileList = new Dictionary<string, string>();
		} else {
			// The tile comes from UICamera.hoveredObject rather than from a parameter, so this
			// relies on being called from a tile click.
			Texture mainTexture = UICamera.hoveredObject.GetComponent<UITexture>().mainTexture;
			String skyName = mainTexture.name;
			// The dot-split name is only logged, while selectedSkyName keeps the full name with
			// its extension.
			skyName = skyName.Split('.')[0];
			Debug.Log ("Select " + skyName);
			selectedSkyName = mainTexture.name;
			// The one shared material is reused for every selection, so changing its texture also
			// changes the sky already using it.
			testSkyMaterial.mainTexture = mainTexture;
			YREnvironment.Instance.sky.skyMaterial = testSkyMaterial;
		}
	}

	public void LoadSelectedSky () {

	}

	public void Log () {
		if(skyFileList == null || skyFileList.Count == 0) {
			Debug.Log ("No Sky man");
			nbSky.text = "No sky found";
		} else {
			nbSky.text = skyFileList.Count + " sky(s) found";
			foreach (string sky in skyFileList.Values) {
				Debug.Log ("Sky : " + sky);
			}
		}
	}

	public void ClickRefreshSkyList () {
		Debug.Log ("Click refresh sky list");
		Refresh ();
	}

	public void OnSkySelectionChange () {
		SelectSky ();
	}

	public void ClickOpenSkiesFolder () {
		OpenSkiesFolder ();
	}

	public void ClickOk () {
		if (OnOk != null) {
			OnOk();
		}
		Close ();
	}

	public void ClickLoadSelectedSky () {
		LoadSelectedSky ();
	}
}
