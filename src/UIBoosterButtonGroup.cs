/*
 * Drives one clickable booster slot that cycles through a fixed list of boosters, resolved from
 * ids at start. Unless the first id is locked, each click steps to the next booster and plays a
 * sound. The last booster gets the max state, with a scale tween and the ++ label. A click past
 * the last clears the slot back to its default sprite. After each click the selector is asked to
 * refresh the GameManager's selected list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBoosterButtonGroup : SimpleButton
{
	// PUBLIC
	
	public List<string> SelectableBoosterIds = new List<string>();
	public List<Booster> SelectableBoosters = new List<Booster>();
	public Booster m_SelectedBooster;
	public Booster SelectedBooster
	{
		get
		{
			return m_SelectedBooster;
		}
	}

	/// <summary>
	/// The lock state follows only the first id and is false when the GameManager or its profile is
	/// absent; SelectableBoosterIds must hold at least one id.
	/// </summary>
	public bool IsLocked
	{
		get
		{
			if (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.UserProfile != null)
			{
				return Singleton<GameManager>.Instance.UserProfile.IsBoosterLocked(SelectableBoosterIds[0]);
			}
			return false;
		}
	}

	/// <summary>
	/// -1 means nothing is selected; any other value indexes SelectableBoosters.
	/// </summary>
	public int m_IndexOfSelectedBooster;
	
	// COMPONENTS
	
	protected UISprite m_DisplayedBoosterSprite;
	protected GameObject m_DisplayedBoosterSpriteGameObject;

	protected TweenRotation m_TweenRotation;
	protected TweenScale m_TweenScale;
	protected GameObject m_GrungeEffect;
	protected GameObject m_MaxEffect;
	

	protected string m_DefaultSpriteName;

	// UNITY
	
	void Awake()
	{
		m_GrungeEffect = transform.Find("Sprite - Grunge Effect").gameObject;
		m_DisplayedBoosterSprite = transform.Find("Sprite - Booster").GetComponent<UISprite>();
		if (m_DisplayedBoosterSprite == null)
		{
			Debug.LogError("[UIBoosterButtonGroup] Can't find UISprite to display selected booster");
		}
		else
		{
			// The sprite name set in the scene is kept so that UpdateDisplayedSprite can restore
			// it when the selection is cleared.
			m_DefaultSpriteName = m_DisplayedBoosterSprite.spriteName;
		}

		m_TweenRotation = this.transform.GetComponent<TweenRotation>();

		m_TweenScale = this.transform.GetComponent<TweenScale>();

		m_MaxEffect = transform.Find("Label - ++").gameObject;
	}
	// Use this for initialization
	void Start () 
	{
		m_IndexOfSelectedBooster = -1;
		m_MaxEffect.SetActive(false);
		foreach(string boosterId in SelectableBoosterIds)
		{
			// GetBoosterFromId returns null for an unknown id, and that null is still added, which
			// keeps the indexes aligned with SelectableBoosterIds.
			SelectableBoosters.Add(BoosterManager.GetBoosterFromId(boosterId));
		}
		ClearSelectedBooster();
		HideIfNotUnlocked();

	}

	public void HideIfNotUnlocked()
	{
		if (Singleton<GameManager>.Instance.UserProfile.IsBoosterLocked(SelectableBoosterIds[0]))
		{
		}
	}
	
	
	protected override void Action()
	{
		if (IsLocked)
		{
			return;
		}

		Debug.Log("CLICKED BOOSTER GROUP");
		SelectNextBoosterInList();
		UIBoosterSelector.Instance.UpdateGameManagerSelectedBoosterList();
	}
	
	/* UTILITIES */
	
	protected void SelectNextBoosterInList()
	{	
		m_DisplayedBoosterSprite.gameObject.SetActive(true);
		m_TweenScale.enabled = false;
		m_TweenRotation.enabled = false;
		m_GrungeEffect.SetActive(false);
		m_MaxEffect.SetActive(false);
		// Example with two boosters: the first click moves the index from -1 to 0 (sound
		// Booster1). The second moves it from 0 to 1, the last one, so it gets the scale tween,
		// the ++ label and sound Booster2. The third clears it back to -1 (sound Booster0). With
		// one booster, the first click already reaches the max state.
		if (m_IndexOfSelectedBooster < SelectableBoosters.Count - 1)
		{
			m_IndexOfSelectedBooster++;
			if (m_IndexOfSelectedBooster == SelectableBoosters.Count - 1)
			{
				m_TweenScale.enabled = true;
				m_MaxEffect.SetActive(true);
				SoundManager.Instance.Play(SoundManager.Instance.Booster2);
			} else
			{
				SoundManager.Instance.Play(SoundManager.Instance.Booster1);
			}
			m_TweenRotation.enabled = true;
			m_SelectedBooster = SelectableBoosters[m_IndexOfSelectedBooster];
		}
		else
		{
			SoundManager.Instance.Play(SoundManager.Instance.Booster0);
			// Clearing hides the sprite again after it was activated above, and turns the grunge
			// effect back on.
			ClearSelectedBooster();
		}
		

		UpdateDisplayedSprite();
	}

	public void ClearSelectedBooster()
	{
		m_SelectedBooster = null;
		m_IndexOfSelectedBooster = -1;
		if (m_DisplayedBoosterSprite != null)
		{
			m_DisplayedBoosterSprite.gameObject.SetActive(false);
		}
		if (m_TweenScale != null)
		{
			m_TweenScale.enabled = false;
		}
		if (m_TweenRotation != null)
		{
			m_TweenRotation.enabled = false;
		}
		if (m_MaxEffect != null)
		{
			m_MaxEffect.SetActive(false);
		}
		if (m_GrungeEffect != null)
		{
			m_GrungeEffect.SetActive(true);
		}
	}

	protected void UpdateDisplayedSprite()
	{
		Debug.Log("Updating sprite");
		if(m_SelectedBooster == null)
		{
			m_DisplayedBoosterSprite.spriteName = m_DefaultSpriteName;
		} else
		{
			m_DisplayedBoosterSprite.spriteName = m_SelectedBooster.SpriteName;
		}
		m_DisplayedBoosterSprite.MarkAsChanged();
	}

}
