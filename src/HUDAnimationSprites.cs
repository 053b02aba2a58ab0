/*
 * Flip-book animation that cycles a UISprite through m_SpriteNames in order, wrapping from the
 * last name back to the first.
 */
using UnityEngine;

public class HUDAnimationSprites : HUDAnimation {

	public string[] m_SpriteNames;
	private int m_CurrentSprite;
	private UISprite m_Sprite;

	protected override void FirstAnimationStep()
	{
		m_CurrentSprite = 0;

		// Cached here because the base Start runs this step before any NextAnimationStep.
		m_Sprite = transform.GetComponent<UISprite>();
		SetSprite(0);
	}

	protected override void NextAnimationStep()
	{
		m_CurrentSprite++;
		if(m_CurrentSprite > m_SpriteNames.Length - 1)
		{
			m_CurrentSprite = 0;
		}
		SetSprite(m_CurrentSprite);
	}

	private void SetSprite(int n)
	{
		m_Sprite.spriteName = m_SpriteNames[m_CurrentSprite];
	}
}
