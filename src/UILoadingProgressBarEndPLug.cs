using UnityEngine;

/// <summary>
/// Places this marker at the slider's fill end and cycles three child sprites named "1", "2" and
/// "3".
/// </summary>
public class UILoadingProgressBarEndPLug : MonoBehaviour
{
    // Cached UI components
    private UISlider m_ProgressionSlider;
    private GameObject m_Sprite1;
    private GameObject m_Sprite2;
    private GameObject m_Sprite3;
    private int currentSprite;
    public float m_AnimationRate = 0.1f;

    void Awake () 
    {
        m_ProgressionSlider = transform.GetComponentInParent<UISlider>();
	    m_Sprite1 = transform.Find("1").gameObject;
        m_Sprite2 = transform.Find("2").gameObject;
        m_Sprite3 = transform.Find("3").gameObject;        
    }

    void Start() 
    {
        // Starts at 1, so the first SwitchSprite call shows sprite 2.
        currentSprite = 1;
    }
	
    /// <summary>
    /// Hides all three, then advances 1 to 2 to 3 and back to 1, showing only the new current one.
    /// </summary>
    void SwitchSprite()
    {
        m_Sprite1.SetActive(false);
        m_Sprite2.SetActive(false);
        m_Sprite3.SetActive(false);

        if(currentSprite == 3)
        {
            currentSprite = 1;
        }
        else
        {
            currentSprite++;
        }

        switch(currentSprite)
        {
            case 1:
                m_Sprite1.SetActive(true);
            break;
            case 2:
                m_Sprite2.SetActive(true);
            break;
            case 3:
                m_Sprite3.SetActive(true);
            break;
            default:
            break;
        }
    }

    void OnSliderChange()
    {
	    Vector3 pos;
	    pos.y = transform.position.y;
	    pos.z = transform.position.z;
	    // The offset is the slider's value times the scale of the slider's first child; at value
	    // 0.5 and child scale 400, this gives 200.
	    pos.x = m_ProgressionSlider.sliderValue * m_ProgressionSlider.transform.GetChild(0).localScale.x;
		// Only the offset is divided by 400, so 200 becomes 0.5; the slider's x is then added.
		pos.x /= 400.0f;
		pos.x += m_ProgressionSlider.transform.position.x;
	    transform.position = pos;
    }	
}
