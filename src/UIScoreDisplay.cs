using UnityEngine;

public class UIScoreDisplay : MonoBehaviour
{
	//
	// Members
	//
	protected UILabel	m_ScoreText;
    protected int       m_ScoreToDisplay;

	void Awake()
	{
        // Expects a child named "Label - Score" holding a UILabel.
        m_ScoreText = transform.Find("Label - Score").GetComponent<UILabel>();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateScoreToDisplay();
		UpdateDisplay();
	}
	
	void UpdateScoreToDisplay()
	{
		// The score is cut to an int, so fractional points never show.
		m_ScoreToDisplay = (int) GameplayManager.Instance.CurrentScore;
	}
	
	void UpdateDisplay()
	{
        m_ScoreText.text = m_ScoreToDisplay.ToString();
	}
}
