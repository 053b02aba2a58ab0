/*
 * Starts a competition heat's gameplay. A press greys and locks the button and sends a player with
 * no lives to the no-more-lives screen; otherwise it submits the selected boosters for purchase
 * and waits for a callback. On success it records the boosters and saves spot and world map state
 * with the heat's retry mode. It then shows the competition loading screen, loads the gameplay
 * scene in the background and releases activation a second later.
 */
using UnityEngine;

public class SB_StartCompetition : SimpleButton {

	public bool m_AutoStartSceneWhenLoaded = true;

	protected AsyncOperation m_LoadingLevel;
	public UIScreen m_LoadingScreen;

	private UISprite m_ButtonBackgroundSprite;

	/// <summary>
	/// DisableButton sets this false and EnableButton sets it true. Action does nothing while it is
	/// false, so repeat presses during a pending purchase are ignored.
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
		if(IsActive() && Input.GetKeyDown(KeyCode.Space)){
			// The space key goes through Action as well, so the same m_IsActive guard applies to
			// it.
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
		// is short. Each of them re-enables the button.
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

		foreach(Booster b in BoosterManager.CurrentlySelectedBoosters){
			AnalyticsManager.YRCPurchaseSuccess(b.BoosterId, b.Price);
		}

		// Where the spot flow passes false, this passes true together with the heat's current
		// RetryMode.
		Singleton<GameManager>.Instance.SaveCurrentSpotAndWorldMapState(true, UIScreenCompetitionHeat.Instance.RetryMode);

		// Leaves retry-presentation mode once the save has read it.
		UIScreenCompetitionHeat.Instance.LeavePresentationRetryMode();
		
		Singleton<UIController>.Instance.ShowCompetitionLoadingScreen();
		
		Singleton<BackgroundSceneLoader>.Instance.LoadLevelInBackground(SceneNames.Gameplay);

		// The method is found by its name string, and activation is released about one second
		// later.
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
