/*
 * Applies a rider's outfit to a character by assigning textures to lists of materials, swapping
 * board and fin meshes, and toggling the shirt and boardshort objects. Equip runs the pieces in a
 * fixed order: body, board, fins, then shirt and boardshort, each driven by the customization
 * getters. Textures are loaded from Resources under Shop/Textures and kept by name until
 * ClearCache. Meshes come from the YRTempMeshNameMapper singleton, and inspector-set default
 * meshes are used when a type is unknown. Logging of each step depends on
 * AppParams.Instance.logOutfit.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRRiderOutfitHandler : MonoBehaviour {

    public GameObject tshirtGO;
    public GameObject boardshortGO;

    public MeshFilter boardMeshFilter;
    public Mesh boardDefaultMesh;
    public MeshFilter leftFinsMeshFilter;
    public Mesh leftFinsDefaultMesh;
    public MeshFilter rightFinsMeshFilter;
    public Mesh rightFinsDefaultMesh;

    public List<Material> bodyMats;
    public List<Material> hairMats;
    public List<Material> boardMats;
    public List<Material> finsMats;
    public List<Material> tshirtMats;
    public List<Material> boardshortMats;

    public Texture2D defaultBodyTex;
    /// <summary>
    /// Maps a texture name to its loaded Texture2D. Only successful loads are stored, so a missing
    /// name is looked up in Resources again on every call.
    /// </summary>
    Dictionary<string, Texture2D> textures; // CACHE
    Dictionary<string, Mesh> meshes;

    /// <summary>
    /// Creates any list or dictionary the inspector left null, so the loops and lookups below run
    /// on empty collections instead. This has to happen before Equip or any Select call.
    /// </summary>
    void Awake() {
        if(bodyMats == null) {
            bodyMats = new List<Material>();
        }
        if(hairMats == null) {
            hairMats = new List<Material>();
        }
        if(boardMats == null) {
            boardMats = new List<Material>();
        }
        if(finsMats == null) {
            finsMats = new List<Material>();
        }
        if(tshirtMats == null) {
            tshirtMats = new List<Material>();
        }
        if(boardshortMats == null) {
            boardshortMats = new List<Material>();
        }
        if(textures == null) {
            textures = new Dictionary<string, Texture2D>();
        }
        if(meshes == null) {
            meshes = new Dictionary<string, Mesh>();
        }
    }

    /// <summary>
    /// Order matters here. SelectBody hides the boardshort, and SelectBoardshort then restores the
    /// default body texture, so an equipped boardshort replaces the body texture chosen in the
    /// first step.
    /// </summary>
    public void Equip(UserCustomization _outfit) {
        SelectBody(_outfit.GetBodyTex());
        SelectBoard(_outfit.GetBoardType(), _outfit.GetBoardTex());
        SelectFins(_outfit.GetFinsType(), _outfit.GetFinsTex());
        if(_outfit.IsTShirtEquipped() == true) {
            SelectShirt(_outfit.GetTShirtTex());
            ShowShirt();
        } else {
            HideShirt();
        }
        if(_outfit.IsBoardshortEquipped() == true) {
            SelectBoardshort(_outfit.GetBoardshortTex());
            ShowBoardshort();
        } else {
            HideBoardshort();
        }
    }

    // BODY
    public void SelectBody(string bodyTex) {
        foreach(Material material in bodyMats) {
            material.mainTexture = SelectTexture(bodyTex);
        }
        // Every body change hides the boardshort. Callers that want it visible must call
        // SelectBoardshort or ShowBoardshort afterwards.
        HideBoardshort();
    }
    
    public void ShowDefaultBody() {
        foreach(Material material in bodyMats) {
            material.mainTexture = defaultBodyTex;
        }
    }

    // UPPER BODY
    public void SelectShirt(string shirtTex) {
        ShowShirt();
        foreach(Material material in tshirtMats) {
            material.mainTexture = SelectTexture(shirtTex);
        }
    }

    public void ShowShirt() {
        if(AppParams.Instance.logOutfit == true) {
            Debug.Log("YRRiderOutfitHandler - Show Shirt");
        }
        tshirtGO.SetActive(true);
    }

    public void HideShirt() {
        if(AppParams.Instance.logOutfit == true) {
            Debug.Log("YRRiderOutfitHandler - Hide Shirt");
        }
        tshirtGO.SetActive(false);
    }

    // LOWER BODY
    public void SelectBoardshort(string boardshortTex) {
        // Resets all body materials to defaultBodyTex before showing the boardshort, overriding
        // any texture set by SelectBody.
        ShowDefaultBody();
        ShowBoardshort();
        foreach(Material material in boardshortMats) {
            material.mainTexture = SelectTexture(boardshortTex);
        }
    }

    public void ShowBoardshort() {
        if(AppParams.Instance.logOutfit == true) {
            Debug.Log("YRRiderOutfitHandler - Show Boardshort");
        }
        boardshortGO.SetActive(true);
    }

    public void HideBoardshort() {
        if(AppParams.Instance.logOutfit == true) {
            Debug.Log("YRRiderOutfitHandler - Hide Boardshort");
        }
        boardshortGO.SetActive(false);
    }

    // BOARD
    public void SelectBoard(string boardType, string boardTex) {
        // An unknown type falls back to boardDefaultMesh, so the board always gets a mesh. The
        // texture is applied either way.
        Mesh mesh = YRTempMeshNameMapper.Instance.GetMesh(boardType);
        if(mesh != null) {
            boardMeshFilter.mesh = mesh;
        } else {
            if(AppParams.Instance.logOutfit == true) {
                Debug.Log("Unable to find : "+boardType+" mesh");
            }
            boardMeshFilter.mesh = boardDefaultMesh;
        }
        foreach(Material material in boardMats) {
            material.mainTexture = SelectTexture(boardTex);
        }
    }

    // FINS
    public void SelectFins(string finsType, string finsTex) {
        // Fin meshes are looked up per side by appending "_L" and "_R" to the type. For example,
        // "delta_shape" gives "delta_shape_L" and "delta_shape_R". Each side falls back to its own
        // default independently.
        Mesh mesh = YRTempMeshNameMapper.Instance.GetMesh(finsType+"_L");
        if(mesh != null) {
            leftFinsMeshFilter.mesh = mesh;
        } else {
            if(AppParams.Instance.logOutfit == true) {
                Debug.Log("Unable to find : "+finsType+"_L mesh");
            }
            leftFinsMeshFilter.mesh = leftFinsDefaultMesh;
        }
        mesh = YRTempMeshNameMapper.Instance.GetMesh(finsType+"_R");
        if(mesh != null) {
            rightFinsMeshFilter.mesh = mesh;
        } else {
            if(AppParams.Instance.logOutfit == true) {
                Debug.Log("Unable to find : "+finsType+"_R mesh");
            }
            rightFinsMeshFilter.mesh = rightFinsDefaultMesh;
        }
        foreach(Material material in finsMats) {
            material.mainTexture = SelectTexture(finsTex);
        }
    }

    /// <summary>
    /// Returns null for a null or empty name and for a name not found in Resources. Callers assign
    /// that null straight to mainTexture, which clears the material's texture.
    /// </summary>
    Texture2D SelectTexture(string textureName) {
        if(string.IsNullOrEmpty(textureName)) {
            if(AppParams.Instance.logOutfit == true) {
                Debug.LogWarning("Texture Name is null !!!");
            }
            return null;
        }
        Texture2D tex;
        if(textures.ContainsKey(textureName) == true) {
            tex = textures[textureName];
        } else {
            tex = Resources.Load("Shop/Textures/" + textureName) as Texture2D;
            if(tex != null) {
                textures.Add(textureName, tex);
            } else {
                if(AppParams.Instance.logOutfit == true) {
                    Debug.LogError("Unable to load texture "+textureName+" from Resources/Shop/Textures/");
                }
            }
        }
        return tex;
    }

    public void ClearCache() {
        textures.Clear();
    }
}
