/*
 * Reveals three star sprites as the score climbs. Each sprite is hidden in Awake and enabled in
 * the first frame the score is strictly above its threshold, which Start copies from
 * GameplayManager.
 */
using UnityEngine;

public class UIScoreStars : MonoBehaviour
{
	//
	// Members
	//
    protected int	m_ThresholdStar1;
    protected int	m_ThresholdStar2;
    protected int	m_ThresholdStar3;
    
    protected UISprite m_Star1;
    protected UISprite m_Star2;
    protected UISprite m_Star3;

    void Awake()
    {
        m_Star1 = transform.Find("Etoile 1/Sprite - Etoile 1").GetComponent<UISprite>();
        m_Star2 = transform.Find("Etoile 2/Sprite - Etoile 2").GetComponent<UISprite>();
        m_Star3 = transform.Find("Etoile 3/Sprite - Etoile 3").GetComponent<UISprite>();

        m_Star1.enabled = false;
        m_Star2.enabled = false;
        m_Star3.enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        // Thresholds are read once, so later changes in GameplayManager are not seen.
        m_ThresholdStar1 = GameplayManager.Instance.ThresholdStar1;
        m_ThresholdStar2 = GameplayManager.Instance.ThresholdStar2;
        m_ThresholdStar3 = GameplayManager.Instance.ThresholdStar3;
    }
    
    // Update is called once per frame
	void Update ()
	{
        // Stars are only ever switched on here, so a star stays lit even if the score later drops.
        // A score equal to the threshold does not light it.
        if(!m_Star1.enabled && GameplayManager.Instance.CurrentScore > m_ThresholdStar1)
        {
            m_Star1.enabled = true;
        }

        if(!m_Star2.enabled && GameplayManager.Instance.CurrentScore > m_ThresholdStar2)
        {
            m_Star2.enabled = true;
        }

        if(!m_Star3.enabled && GameplayManager.Instance.CurrentScore > m_ThresholdStar3)
        {
            m_Star3.enabled = true;
        }
	}
}
