/*
 * Acts as a singleton asset that maps board and fin type names to meshes assigned on it. It is
 * loaded from Resources at Shop/CustomMeshNameMapper, or created empty when that asset is absent.
 * Every read of Instance rebuilds the name table from the mesh fields, so GetMesh reflects their
 * current values.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class YRTempMeshNameMapper : ScriptableObject {

    /// <summary>
    /// Keys are the type strings used by YRRiderOutfitHandler, and fin keys carry an "_L" or "_R"
    /// suffix for the side.
    /// </summary>
    public Dictionary<string, Mesh> TypeMeshName;

    public Mesh bodyboard_crescent_tail;
    public Mesh bodyboard_bat_tail;

    public Mesh bodyboard_fins_delta_shape_left;
    public Mesh bodyboard_fins_msviper_shape_left;
    public Mesh bodyboard_fins_ally_shape_left;

    public Mesh bodyboard_fins_delta_shape_right;
    public Mesh bodyboard_fins_msviper_shape_right;
    public Mesh bodyboard_fins_ally_shape_right;

    protected static YRTempMeshNameMapper instance;

    public static YRTempMeshNameMapper Instance {
        get {
            if(instance == null) {
                instance = LoadMeshNameMapperFromAssets();
            }
            instance.InitMeshNameMapper();
            return instance;
        }
    }

    public static YRTempMeshNameMapper LoadMeshNameMapperFromAssets() {
        YRTempMeshNameMapper meshNameMapper = Resources.Load("Shop/CustomMeshNameMapper") as YRTempMeshNameMapper;
        if(meshNameMapper == null) {
            meshNameMapper = new YRTempMeshNameMapper();
        }
        return meshNameMapper;
    }

    public void InitMeshNameMapper() {
        // A fresh dictionary is needed before populating because Add throws on a duplicate key, so
        // refilling the old one would fail on the second access.
        TypeMeshName = new Dictionary<string, Mesh>();
        PopulateBoards();
        PopulateFins();
    }

    public void PopulateBoards() {
        TypeMeshName.Add("crescent_tail", bodyboard_crescent_tail);
        TypeMeshName.Add("bat_tail", bodyboard_bat_tail);
    }

    public void PopulateFins() {
        TypeMeshName.Add("delta_shape_L", bodyboard_fins_delta_shape_left);
        TypeMeshName.Add("msviper_shape_L", bodyboard_fins_msviper_shape_left);
        TypeMeshName.Add("ally_shape_L", bodyboard_fins_ally_shape_left);

        TypeMeshName.Add("delta_shape_R", bodyboard_fins_delta_shape_right);
        TypeMeshName.Add("msviper_shape_R", bodyboard_fins_msviper_shape_right);
        TypeMeshName.Add("ally_shape_R", bodyboard_fins_ally_shape_right);
    }

    /// <summary>
    /// Returns null for unknown names. A known name whose mesh field is unassigned also yields
    /// null, and the handler then uses its default mesh.
    /// </summary>
    public Mesh GetMesh(string name) {
        if(TypeMeshName.ContainsKey(name) == true) {
            return TypeMeshName[name];
        }
        return null;
    }
}
