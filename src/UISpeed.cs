/*
 * Turns GameplayManager's speed into an integer for a label, scaling it by 0.62 when m_UseMPH is
 * set; 101 becomes 62 after truncation.
 */
using UnityEngine;

public class UISpeed : MonoBehaviour
{
	//
	// Members
	//
    protected int m_SpeedToDisplay;
    protected bool m_UseMPH;
	
	// Cached UI components
    protected UILabel	m_SpeedText;
    protected UILabel	m_SpeedUnitText;
	
	//
	// Methods
	//
	void UpdateSpeedToDisplay()
	{
        m_SpeedToDisplay = GameplayManager.Instance.CurrentSpeed;
        if(m_UseMPH)
        {
            m_SpeedToDisplay = (int)((float)m_SpeedToDisplay * 0.62f);
        }
	}
	
	void UpdateSpeedText()
	{
		m_SpeedText.text = m_SpeedToDisplay.ToString();
	}
}
