/*
 * Slides a settings bar up and down between two marker transforms found by child name, tweening
 * only its Y with LeanTween. The bar is snapped closed on Start and again whenever the component
 * is disabled. ToggleSettingBar picks the direction from m_IsShowingSettings, which each move
 * method updates.
 */
using UnityEngine;

public class SettingWidget : MonoBehaviour
{
    public static SettingWidget Instance;

    protected Transform m_ClosedPosition;
	protected Transform m_OpenPosition;

    private GameObject m_MovingParts;

    // System Variables
    private bool m_IsShowingSettings = true;

    // User Variables
    public float m_AnimationDuration = 0.5f;


    void Awake ()
    {
        Instance = this;

        // These child names must match the hierarchy exactly. A missing "Clipping Panel/Setting
        // Bar" throws here, because .gameObject is read on the null result.
        m_ClosedPosition = transform.Find("CLOSED POSITION");
        m_OpenPosition = transform.Find("OPEN POSITION");
        m_MovingParts = transform.Find("Clipping Panel/Setting Bar").gameObject;
    }

	// Use this for initialization
	void Start () 
    {
        HideSettingsInstantly();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void DropDownSettings()
    {
        // Only Y is tweened, so X and Z stay where they are. The flag changes as the tween starts,
        // so toggling again mid-slide starts the opposite tween at once.
        LeanTween.moveY(m_MovingParts, m_OpenPosition.position.y, m_AnimationDuration).setEase(LeanTweenType.easeInOutCubic);

        m_IsShowingSettings = true;
    }

    public void HideSettings()
    {
        LeanTween.moveY(m_MovingParts, m_ClosedPosition.position.y, m_AnimationDuration).setEase(LeanTweenType.easeInOutCubic);

        m_IsShowingSettings = false;
    }

    public void HideSettingsInstantly()
    {
        // Copies all three coordinates of the closed marker, unlike the tweens, which move Y only.
        m_MovingParts.transform.position = m_ClosedPosition.position;

        m_IsShowingSettings = false;
    }

    public void ToggleSettingBar()
    {
        if (m_IsShowingSettings)
        {
            HideSettings();
        }
        else
        {
            DropDownSettings();
        }
    }

    private void OnDisable()
    {
        // Snapping closed here means a re-enabled widget always starts hidden.
        HideSettingsInstantly();
    }
}
