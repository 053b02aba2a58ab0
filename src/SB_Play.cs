/*
 * Starts a spot's gameplay. A press greys and locks the button and sends a player with no lives to
 * the no-more-lives screen; otherwise it submits the selected boosters for purchase and waits for
 * one of three callbacks. Every callback re-enables the button. On success the callback records
 * the boosters, saves state, shows the loading screen and loads the gameplay scene in the
 * background, then releases scene activation a second later.
 */
using UnityEngine;

public class SB_Play : SimpleButton {

	public bool m_AutoStartSceneWhenLoaded;

	protected AsyncOperation m_LoadingLevel;
	public UIScreen m_LoadingScreen;

	private UISprite m_ButtonBackgroundSprite;

	/// <summary>
	/// DisableButton sets this false and EnableButton sets it true. Action does nothing while it is
	/// false, so a second press during a pending purchase is ignored.
	/// </summary>
	private bool m_IsActive;

	private void Start()
	{
		m_ButtonBackgroundSprite = transform.Find("Background").GetComponent<UISprite>();
		if(m_ButtonBackgroundSprite == null)
		{
			Debug.LogError("Can't find background sprite");
		}

		EnableButton();
	}

	private void Update(){

		// Debug pour le chargement d'un niveau d'Unity 4.0
		if(m_LoadingLevel != null){
			Debug.Log("Chargement du niveau : " + (m_LoadingLevel.progress * 100));
		}
	}

	private void LateUpdate(){
		// The space key goes through Action as well, so the m_IsActive guard also blocks repeated
		// key presses.
		if(IsActive() && Input.GetKeyDown(KeyCode.Space)){
			Action();
		}
	}

    protected override void Action()
    {

		if(!m_IsActive)
			return;

		DisableButton();

		// Si on n'a plus de vies : afficher la fenetre de d'achat YRD
		if(Singleton<GameManager>.Instance.GetUserNbLives() == 0){
			Singleton<UIController>.Instance.ShowNoMoreLives();
			EnableButton();
			return;
		}

		// Essayer d'acheter les boosters
		UIBoosterSelector.Instance.UpdateGameManagerSelectedBoosterList();
		// StartGameplay runs on success, ErrorBooster on failure and NotEnoughYRC when the balance
		// is short. The button stays grey and locked until one of them runs.
		BoosterManager.ValidatePurchaseOfSelectedBoostersOnParse(StartGameplay, ErrorBooster, NotEnoughYRC);
	}

	public void ErrorBooster(){
		UIScreenPopup.ShowPopupInformation("challenge_boost_error_title", "challenge_boost_error_content", "common_main_btn_ok");
		EnableButton();
		
		foreach(Booster b in BoosterManager.CurrentlySelectedBoosters){
			AnalyticsManager.YRCPurchaseError(b.BoosterId, b.Price, UserBalanceManager.PENDINGOPERATION);
		}
	}

	public void NotEnoughYRC(){
		System.Action buyYRD = Singleton<UIController>.Instance.ShowBuyYRD;
		UIScreenPopup.ShowPopupConfirmation("popup_buylives_needcash_title", "popup_buylives_needcash_content", "common_main_btn_no", null, "common_main_btn_yes", buyYRD);
		EnableButton();

		foreach(Booster b in BoosterManager.CurrentlySelectedBoosters){
			AnalyticsManager.YRCPurchaseError(b.BoosterId, b.Price, UserBalanceManager.NOTENOUGHYRC);
		}
	}

	public void StartGameplay(){
		EnableButton();
		Singleton<GameManager>.Instance.ActiveBoosters = BoosterManager.CurrentlySelectedBoosters;
		Singleton<GameManager>.Instance.SaveCurrentSpotAndWorldMapState(false);

		foreach(Booster b in BoosterManager.CurrentlySelectedBoosters){
			AnalyticsManager.YRCPurchaseSuccess(b.BoosterId, b.Price);
		}
		
		Singleton<UIController>.Instance.ShowLoadingScreen();
		Singleton<BackgroundSceneLoader>.Instance.LoadLevelInBackground(SceneNames.Gameplay);
		
		// Invoke finds the method by its name string, so renaming AllowSceneActivation would stop
		// this call from reaching it. The scene may activate about one second later.
		Invoke("AllowSceneActivation",1);
	}

	public void AllowSceneActivation(){
		Singleton<BackgroundSceneLoader>.Instance.AllowSceneActivation();
	}

	private void DisableButton(){
		m_IsActive = false;
		m_ButtonBackgroundSprite.color = Color.grey;
		m_ButtonBackgroundSprite.MarkAsChanged();
	}

	private void EnableButton(){
		m_IsActive = true;
		m_ButtonBackgroundSprite.color = Color.white;
		m_ButtonBackgroundSprite.MarkAsChanged();
	}
}
