using UnityEngine;

/// <summary>
/// Copy alpha from a parent UIPanel to its children 3D model
/// </summary>
public class UI_CopyAlphaFromParentPanelToMaterial : MonoBehaviour
{
    public UIPanel m_ParentPanel;
    private Material m_MeshMaterial;

    // Use this for initialization
    void Start()
    {
        if(m_ParentPanel == null)
        {
            Debug.LogError("[UI_CopyAlphaFromParentPanelToMaterial] Error : No parent panel set in public reference");
        }

        // Getting .material gives this renderer its own material instance, so the color change
        // does not reach other objects sharing that material.
        m_MeshMaterial = transform.GetComponentInChildren<MeshRenderer>().material;
        if(m_MeshMaterial == null)
        {
            Debug.LogError("[UI_CopyAlphaFromParentPanelToMaterial] Error getting mesh material");
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        // Resets RGB to white and takes only alpha from the panel.
        m_MeshMaterial.color = new Color(1.0f, 1.0f, 1.0f, m_ParentPanel.alpha);
    }
}
