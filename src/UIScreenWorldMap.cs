/*
 * World map screen. It finds its child widgets by hierarchy path, keeps one of two settings
 * widgets depending on platform, and shows the profile picture from the game manager. It also
 * shows the region back button only while the camera animator reports the region map.
 */
using UnityEngine;

public class UIScreenWorldMap : UIScreen
{
    protected GameObject m_RegionBackButton;
    protected UITexture m_ProfilePicture;
    private GameObject m_SettingsMobile;
    private GameObject m_SettingsWeb;
    
    public GameObject RegionBackButton
    {
        get
        {
            return m_RegionBackButton;
        }
    }
    
    void Awake()
    {
        // Each path must match the screen's hierarchy exactly. A missing child returns null, and
        // the .gameObject or GetComponent call then throws.
        m_RegionBackButton = transform.Find("BOTTOM RIGHT/Region Back Button").gameObject;
        m_ProfilePicture = transform.Find("TOP RIGHT/Facebook Profile Picture").GetComponent<UITexture>();
        m_SettingsMobile = transform.Find("TOP RIGHT/Settings Widget Mobile").gameObject;
        m_SettingsWeb = transform.Find("TOP RIGHT/Settings Widget Web").gameObject;
    }
    
    void Start()
    {
        // The web player and the editor keep the web settings widget. Every other platform keeps
        // the mobile one.
        if (Application.isWebPlayer || Application.isEditor)
        {
            m_SettingsMobile.SetActive(false);
        } else {
            m_SettingsWeb.SetActive(false);
        }
    }
    
    /// <summary>
    /// Runs every time the screen becomes active, so the picture and the back button are refreshed
    /// on each visit. With no camera animator, the button is hidden.
    /// </summary>
    void OnEnable()
    {
        UpdateProfilePictureTexture();
        
        if (UICameraAnimator.Instance == null)
        {
            HideRegionBackButton();
        }
        else
        {
            if (UICameraAnimator.Instance.InRegionMap)
            {
                ShowRegionBackButton();
            }
            else
            {
                HideRegionBackButton();
            }
        }
    }
    
    void Update()
    {

    }
    
    public void UpdateRegionBackButtonState()
    {
        // This uses the UI controller's OnWorldMap flag, whereas OnEnable decides from
        // UICameraAnimator.InRegionMap.
        if (Singleton<UIController>.Instance.OnWorldMap)
        {
            HideRegionBackButton();
        }
        else
        {
            ShowRegionBackButton();
        }
    }
    
    public void UpdateProfilePictureTexture()
    {
        if (Singleton<GameManager>.Instance.ProfilePictureTexture != null)
        {
            // Leaves the current texture in place when the game manager has no picture yet.
            if (m_ProfilePicture != null)
            {
                m_ProfilePicture.mainTexture = Singleton<GameManager>.Instance.ProfilePictureTexture;
            }
        }
    }
    
    public void ShowRegionBackButton()
    {
        m_RegionBackButton.SetActive(true);
    }
    
    public void HideRegionBackButton()
    {
        m_RegionBackButton.SetActive(false);
    }
}
