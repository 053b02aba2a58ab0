/*
 * Swaps the textures on three lists of rider materials: board, fins and gear. LoadOutfits loads a
 * texture set from a per-wave Resources folder and EquipOutfit assigns it to every material in the
 * matching list. The O key cycles through waves 1 to 7. The Select and Set methods assign textures
 * the caller supplies.
 */
using UnityEngine;
using System.Collections.Generic;

public class YROutfitMapping : MonoBehaviour {

	public List<Material> boardMaterials;
	public List<Material> finsMaterials;
	public List<Material> gearMaterials;
	
	public Texture2D boardTexture;
	public Texture2D finsTexture;
	public Texture2D gearTexture;
	
	/// <summary>
	/// The wave number and "/" are appended, so wave 3's board loads from
	/// "Textures/RidersTextures/wave3/board".
	/// </summary>
	private string path = "Textures/RidersTextures/wave";
	private string boardName = "board";
	private string finsName = "fins";
	private string gearName = "gear";
	
	public int numOutfit;
	
	public YRRiderOutfitHandler gameplayOutfit;
	
	// Use this for initialization
	void Start () {
		numOutfit = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// Loads the current number first, then advances it, so repeated presses give 1, 2, … 7, 1.
		if(Input.GetKeyDown(KeyCode.O)) {
			LoadOutfits(numOutfit);
			numOutfit++;
			if(numOutfit > 7)
				numOutfit = 1;
		}
	}
	
	public void LoadOutfits(int numWave)
	{
		Debug.Log("Load wave " + numWave + " outfits ...");
		string p = path + numWave + "/";
		Texture2D o;
		o = Resources.Load<Texture2D>(p + boardName);
		// A texture missing from the folder keeps the previous one.
		if(o != null) {
			boardTexture = o;
		}
		o = Resources.Load<Texture2D>(p + finsName);
		if(o != null) {
			finsTexture = o;
		}
		o = Resources.Load<Texture2D>(p + gearName);
		if(o != null) {
			gearTexture = o;
		}
		EquipOutfit();
	}
	
	public void EquipOutfit()
	{
		foreach(Material m in boardMaterials)
		{
			m.mainTexture = boardTexture;
		}
		foreach(Material m in finsMaterials)
		{
			m.mainTexture = finsTexture;
		}
		foreach(Material m in gearMaterials)
		{
			m.mainTexture = gearTexture;
		}
	}
	
	/// <summary>
	/// Body textures go to gearMaterials; SelectBodyTex does the same.
	/// </summary>
	public void SelectBody(Texture texture) {
		foreach(Material m in gearMaterials) {
			m.mainTexture = texture;
		}
	}

	public void SelectBoard(Texture texture) {
		foreach(Material m in boardMaterials) {
			m.mainTexture = texture;
		}
	}

	public void SelectFins(Texture texture) {
		foreach(Material m in finsMaterials) {
			m.mainTexture = texture;
		}
	}

	public void SetTextures(Texture bodyTex, Texture boardTex, Texture finsTex) {
		SelectBody(bodyTex);
		SelectBoard(boardTex);
		SelectFins(finsTex);
	}
	
	public void SelectBodyTex(Texture texture) {
		foreach(Material m in gearMaterials) {
			m.mainTexture = texture;
		}
	}
	
	public void SelectBoardTex(Texture texture) {
		foreach(Material m in boardMaterials) {
			m.mainTexture = texture;
		}
	}
	
	public void SelectFinsTex(Texture texture) {
		foreach(Material m in finsMaterials) {
			m.mainTexture = texture;
		}
	}

	/// <summary>
	/// Passes the color on to the material switcher of the YRRiderConfigs singleton.
	/// </summary>
	public void SetSilhouetteColor(Color silhouetteColor) {
		YRRiderConfigs.Instance.materialSwitcher.SetSilhouetteColor(silhouetteColor);
	}
}
