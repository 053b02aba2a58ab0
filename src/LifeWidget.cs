/*
 * Shows the player's life count and the refill countdown from LifeManager.Instance. Update
 * re-reads both every frame, so the labels follow LifeManager without any event wiring. Start
 * fills the count once before the first frame.
 */
using UnityEngine;

public class LifeWidget : MonoBehaviour
{
	#region Members

	// Labels
	protected UILabel 		m_LivesCount; 
    protected UILabel       m_LivesTimer; 
    protected GameObject    m_PlusButton;
    private GameObject      m_SelfGameObject;

  


	#endregion

	#region Methods


	void Awake()
	{
        // Child names must match the prefab exactly; a missing child makes this lookup throw.
        m_LivesCount = transform.Find("Label - Lives Count").GetComponent<UILabel>();
        m_LivesTimer = transform.Find("Label - Lives Timer").GetComponent<UILabel>();
        m_PlusButton = transform.Find("Image Button - Plus").gameObject;
        m_SelfGameObject = gameObject;
	}

    void OnLevelWasLoaded(int level)
    {
    }

	// Use this for initialization
	void Start () 
	{
        ReinitializeWidget();
    }

    public void ReinitializeWidget()
    {
        UpdateLivesDisplayed();
    }


	// Update is called once per frame
	void Update () 
	{
		UpdateLivesDisplayed();
        UpdateTimer();
	}

    /// <summary>
    /// Updates the display of the livesWidget
    /// </summary>
    public void UpdateLivesDisplayed()
    {
        m_LivesCount.text = LifeManager.Instance.CurrentLives.ToString();
    }

	private void UpdateTimer()
	{
		// TimeToDisplay is shown as-is; its text format comes entirely from LifeManager.
		m_LivesTimer.text = LifeManager.Instance.TimeToDisplay; 
	}

    private void HidePlusButton()
    {
        if (m_PlusButton != null)
        {
            m_PlusButton.SetActive(false);
        }
    }

    private void ShowPlusButton()
    {
        if (m_PlusButton != null)
        {
            m_PlusButton.SetActive(true);
        }
    }

	#endregion
}
