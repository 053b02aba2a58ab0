/*
 * Shows one friend's profile picture inside its frame, and stays hidden until a friend is
 * assigned. SetDisplayedFriend stores the friend and shows both child objects. From then on,
 * Update copies the friend's current ProfilePicture onto the texture every frame, so a picture
 * that arrives later still appears. Start hides both children first, and loading the world map
 * scene hides them again.
 */
using UnityEngine;

public class FriendRegionMiniature : MonoBehaviour 
{
    protected FacebookFriend m_Friend;
    protected bool m_IsSet;
    private UITexture m_Picture;
    private GameObject m_TextureGO;
    private GameObject m_SpriteGO;
    
    public bool IsSet
    {
        get
        {
            return m_IsSet;
        }
    }
    
    #region UNITY_CONVENTION
    private void Awake()
    {
        Transform tmp = transform.Find("Texture - Picture");
        if (tmp != null)
        {
            m_Picture = tmp.GetComponent<UITexture>();
        }
        
        if (m_Picture == null)
        {
            Debug.Log("Friend Region Miniature - Unable to find m_Picture");
        }
    }
    
    void Start()
    {
        m_TextureGO = transform.Find("Texture - Picture").gameObject;

        if (m_TextureGO == null)
        {
            Debug.LogError("Error getting component");
        }

        m_SpriteGO = transform.Find("Sprite - Cadre").gameObject;

        if (m_SpriteGO == null)
        {
            Debug.LogError("Error getting component on " + this.gameObject.name);
        }
        
        HideMiniature();
    }

    /// <summary>
    /// This only hides. A miniature that already has a friend is shown again by the next Update, so
    /// the hide lasts only for unassigned ones.
    /// </summary>
    void OnLevelWasLoaded()
    {
        // For disabling in the world map scene
        if (Application.loadedLevelName == "Bodyboard_WorldMap")
        {
            HideMiniature();
        }
    }
    
    void HideMiniature()
    {
        if (m_TextureGO)
            m_TextureGO.SetActive(false);
        if (m_SpriteGO)
            m_SpriteGO.SetActive(false);
    }

    void ShowMiniature()
    {
        if (m_TextureGO)
            m_TextureGO.SetActive(true);        
        if (m_SpriteGO)
            m_SpriteGO.SetActive(true);
    }
    
    void Update()
    {
        if (IsSet)
        {
            // The texture is reassigned every frame rather than once because the friend's picture
            // may change after assignment. MarkAsChanged makes the widget pick up the new texture.
            m_Picture.mainTexture = m_Friend.ProfilePicture;
            m_Picture.MarkAsChanged();

            ShowMiniature();
        }
    }
    
    #region PICTURE
    /// <summary>
    /// Needs m_Picture, which Awake found. Once m_IsSet is true it stays true, so Update keeps the
    /// miniature visible.
    /// </summary>
    public void SetDisplayedFriend(FacebookFriend f)
    {
        ShowMiniature();
        
        m_Friend = f;
        m_Picture.mainTexture = m_Friend.ProfilePicture;
        m_Picture.MarkAsChanged();
        m_IsSet = true;
    }
    #endregion
    #endregion
    
}
