/*
 * Starts a purchase of the selected quiver product and locks itself, greyed, until UnlockButton
 * runs. The static Instance, set in Awake, gives other code a way to reach the live button and
 * unlock it.
 */
using UnityEngine;

public class SB_QuiverUnlock : OnlineButton {

	private UISprite m_Background;

	/// <summary>
	/// Only UnlockButton clears this flag, so every press is ignored until that call is made.
	/// </summary>
	private bool WaitingForCurrentPurchase = false;

	public static SB_QuiverUnlock Instance;

	void Awake(){
		Instance = this;

		m_Background = transform.Find("Background").GetComponent<UISprite>();
		if(m_Background == null)
		{
			Debug.LogError("[SB_QuiverUnlock] Can't find Background sprite");
		}
	}

	protected override void Action()
	{
		Debug.LogError("QUIVER UNLOCK ACTION");

		if(WaitingForCurrentPurchase){
			return;
		}

		LockButton();
		QuiverManager.Instance.TryBuySelectedProduct();
	}

	public void LockButton(){
		Debug.Log("[Quiver Lock] LOCKING BUTTON");
		m_Background.color = Color.grey;

		WaitingForCurrentPurchase = true;
	}

	public void UnlockButton(){
		Debug.Log("[Quiver Lock] UNLOCKING BUTTON");
		m_Background.color = Color.white;

		WaitingForCurrentPurchase = false;
	}
}
