using UnityEngine;

/// <summary>
/// One row of the "Challenge" prefab that UIChallengeDisplayer lists: the challenge's text ("Label -
/// Challenge"), its icon ("Sprite - Icon") and, on the result screen, whether it was done ("Sprite -
/// Success" or "Sprite - Failure").
/// </summary>
public class UIChallenge : MonoBehaviour
{
	protected UILabel m_ChallengeLabel;
	protected UISprite m_Icon;
	protected GameObject m_Success;
	protected GameObject m_Failure;

	void Awake()
	{
		m_ChallengeLabel = transform.Find("Label - Challenge").GetComponent<UILabel>();
		m_Icon = transform.Find("Sprite - Icon").GetComponent<UISprite>();
		m_Success = transform.Find("Sprite - Success").gameObject;
		m_Failure = transform.Find("Sprite - Failure").gameObject;
	}

	// Before the run: the challenge alone.
	public void DisplayPresentationChallenge(string challengeText)
	{
		m_ChallengeLabel.text = challengeText;
		m_Success.SetActive(false);
		m_Failure.SetActive(false);
	}

	public void DisplayResultChallenge(string challengeText, bool success)
	{
		m_ChallengeLabel.text = challengeText;
		m_Success.SetActive(success);
		m_Failure.SetActive(!success);
	}

	public void SetAtlasIconName(string iconName)
	{
		m_Icon.spriteName = iconName;
		m_Icon.MarkAsChanged();
	}
}
