/*
 * Displays one trick as a list entry with its localized name, a special-trick marker, a locked or
 * unlocked icon and a selection highlight. SetTrickToDisplay fills the entry from the trick and
 * the user profile, and ToggleSelected changes the highlight. A click makes the tricks screen
 * select the entry.
 */
using UnityEngine;

public class TrickItem : MonoBehaviour 
{

	private Trick m_Trick;

	private UILocalize m_TrickNameLocalize;
	
	private GameObject m_LockedIcon;
	private GameObject m_UnlockedIcon;
	
	private GameObject m_SelectedBackground;

	// for special trick
	private GameObject m_SpecialTrickIcon;
	private GameObject m_SpecialTrickIconSelected;

	// Add some color and whatever
	protected bool m_IsSelected;
	public bool IsSelected
	{
		get { return m_IsSelected; }
	}

	public Trick Trick
	{
		get { return m_Trick; }
	}

	void Awake() 
	{
		m_TrickNameLocalize = transform.Find("Label - Trick Title").GetComponent<UILocalize>();
		if (m_TrickNameLocalize == null) Debug.LogError("Error getting component");

		m_LockedIcon = transform.Find("Sprite - Locked Icon").gameObject;
		if (m_LockedIcon == null) Debug.LogError("Error getting component");

		m_UnlockedIcon = transform.Find("Sprite - Unlocked Icon").gameObject;
		if (m_UnlockedIcon == null) Debug.LogError("Error getting component");

		m_SelectedBackground = transform.Find("Sprite - Selected Background").gameObject;
		if (m_SelectedBackground == null) Debug.LogError("Error getting component");
		
		m_SpecialTrickIcon = transform.Find("Sprite - Special Trick").gameObject;
		if (m_SpecialTrickIcon == null) Debug.LogError("Error getting component");

		m_SpecialTrickIconSelected = transform.Find("Sprite - Special Trick Selected").gameObject;
		if (m_SpecialTrickIconSelected == null) Debug.LogError("Error getting component");
	}

	void Start()
	{
		ToggleSelected(false);
	}
	
	public void SetTrickToDisplay(Trick trick)
	{
		m_Trick = trick;

		m_TrickNameLocalize.key = trick.TrickDisplayName;
		m_TrickNameLocalize.Localize();

		// Both special icons are cleared first, so a reused entry drops the marker of a previous
		// special trick.
		m_SpecialTrickIcon.SetActive(false);
		m_SpecialTrickIconSelected.SetActive(false);
		if (trick.SpecialTrick)
		{
			m_SpecialTrickIcon.SetActive(true);
		}

		m_LockedIcon.SetActive(false);
		m_UnlockedIcon.SetActive(false);
		// Exactly one of the two lock icons ends up active, decided by the current user profile.
		if (GameManager.Instance.UserProfile.IsTrickUnlocked(trick))
		{
			m_UnlockedIcon.SetActive(true);
		}
		else
		{
			m_LockedIcon.SetActive(true);
		}
	}

	// Display state
	public void ToggleSelected(bool state)
	{
		m_SelectedBackground.SetActive(state);
		m_IsSelected = state;

		// Reads the shown trick, so SetTrickToDisplay must have run first. For a special trick the
		// selected variant of the marker follows the selection, while the plain marker stays on.
		if (this.Trick.SpecialTrick)
		{
			if (m_IsSelected)
			{
				m_SpecialTrickIconSelected.SetActive(true);
			}
			else
			{
				m_SpecialTrickIconSelected.SetActive(false);
			}
		}
	}

	// POINTER event
	public void OnClick()
	{
		UIScreenTricks.Instance.SetSelectedTrickItem(this);
		SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);
	}
}
