using UnityEngine;

public class SB_RegionBackButton : SimpleButton {

	public static SB_RegionBackButton Instance;

	 private void Awake(){
        Instance = this;
    }

	private void Start() {
		// Uses the close sound only when one is assigned.
		if (SoundManager.Instance.CloseButton != null){
			base.OverrideDefaultSound = SoundManager.Instance.CloseButton;
		}
	}

    protected override void Action()
    {
        Singleton<UIController>.Instance.TransitionAnimation(false);
        // Resets the map halfway through the transition, while the screen is covered.
        float transitionDuration = Singleton<UIController>.Instance.TransitionAnimationDuration * 0.5f;
        Invoke("GoBackFromRegion", transitionDuration);
    }

    public void GoBackFromRegion()
    {
		// Cacher la Spot
		if(Singleton<GameManager>.Instance.CurrentRegionMap != null){
			// Hides all spots of the current region.
			foreach(Spot currSpot in Singleton<GameManager>.Instance.CurrentRegionMap.m_Spots){
				currSpot.gameObject.SetActive(false);
			}
		}

		// Cacher les cadenas des spots
		if(Singleton<GameManager>.Instance.CurrentRegionMap != null){
			Singleton<GameManager>.Instance.CurrentRegionMap.HideSpotLocks();
		}
		
		// Cancel tween carte d'un spot a l'autre
		LeanTween.cancel(Camera.main.gameObject);

		// Cancel tween zoom x2
		UICameraAnimator.Instance.CancelDoubleTapResize();
		
		// Montrer les pin de la map ou on est
		Singleton<GameManager>.Instance.WorldMap.ShowWorldMapPins();
		
		// Si on est dans une region : replacer au centre
		if(Singleton<GameManager>.Instance.CurrentRegionMap != null){
			// Without a current region the camera keeps its position.
			UICameraAnimator.Instance.SetCamera2DPosition(Singleton<GameManager>.Instance.CurrentRegionMap.GetPinCenter());
		}
		
		// Cacher la back button
		UICameraAnimator.Instance.InRegionMap = false;
		Singleton<UIController>.Instance.SetZoomLock(false);
		Singleton<UIController>.Instance.HideRegionBackButton();
	}

	/// <summary>
	/// Lets scripts trigger the same delayed back transition as a click.
	/// </summary>
	public void DelegateAction(){
		Debug.Log("[RegionBackButton] Action triggered by script.");
		Action();
	}
}
