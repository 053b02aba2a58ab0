/*
 * Drives a UISlider from the current score as a piecewise linear gauge with three star marks.
 * Start copies the three score thresholds from GameplayManager. Each frame then reads the score,
 * maps it to a fill value and writes that value to the slider. Scores below each threshold fill up
 * to that star's gauge value. Anything at or past the third threshold fills the slider completely.
 */
using UnityEngine;

public class UIScoreJauge : MonoBehaviour
{
	//
	// Members
	//
	protected UISlider	m_JaugeSlider;
    public int          m_ThresholdStar1;
    public int          m_ThresholdStar2;
    public int          m_ThresholdStar3;
    public int          m_ScoreToDisplay;   	
    protected float     m_PercentageToFill;

    public float        m_JaugeValueStar1 = 0.2f;
    public float        m_JaugeValueStar2 = 0.475f;
    public float        m_JaugeValueStar3 = 0.75f;
	void Awake()
	{
        m_JaugeSlider = transform.GetComponent<UISlider>();
	}
	
	// Use this for initialization
	void Start ()
	{
        m_ThresholdStar1 = GameplayManager.Instance.ThresholdStar1;
        m_ThresholdStar2 = GameplayManager.Instance.ThresholdStar2;
        m_ThresholdStar3 = GameplayManager.Instance.ThresholdStar3;
	}
	
	// Update is called once per frame
	void Update ()
	{
        UpdateScoreToDisplay();
        ComputePercentageToFill();
        UpdateSlider();
	}
	
	void UpdateScoreToDisplay()
	{
		m_ScoreToDisplay = (int) GameplayManager.Instance.CurrentScore;
	}

    void ComputePercentageToFill()
	{
        // Assumes the thresholds rise from star 1 to star 3. With thresholds 100, 200 and 400 and
        // the default gauge values, score 50 gives 0.5 × 0.2 = 0.1 and score 150 gives 0.2 + 0.5 ×
        // 0.275 = 0.3375. A score of 400 or more gives 1.
        if(m_ScoreToDisplay < m_ThresholdStar1)
        {
            float jaugePercentage = m_JaugeValueStar1;
            float percentageToSubstract = ((float)m_ScoreToDisplay / m_ThresholdStar1);
            m_PercentageToFill = percentageToSubstract * jaugePercentage;
        }
        else if(m_ScoreToDisplay < m_ThresholdStar2)
        {
            float jaugePercentage = m_JaugeValueStar2;
            float percentageToSubstract = ((float)(m_ScoreToDisplay - m_ThresholdStar1) / (m_ThresholdStar2 - m_ThresholdStar1));
            m_PercentageToFill = m_JaugeValueStar1 + percentageToSubstract * (m_JaugeValueStar2 - m_JaugeValueStar1);
        }
        else if(m_ScoreToDisplay < m_ThresholdStar3)
        {
            float jaugePercentage = m_JaugeValueStar3;
            float percentageToSubstract = ((float)(m_ScoreToDisplay - m_ThresholdStar2) / (m_ThresholdStar3 - m_ThresholdStar2));
            m_PercentageToFill = m_JaugeValueStar2 + percentageToSubstract * (m_JaugeValueStar3 - m_JaugeValueStar2);
        }
        else
        {
            float jaugePercentage = 1.0f;
            float percentageToSubstract = ((float)0.95f);
            m_PercentageToFill = 1.0f;
        }
	}
	
	void UpdateSlider()
	{
        m_JaugeSlider.sliderValue = m_PercentageToFill;
	}
}
