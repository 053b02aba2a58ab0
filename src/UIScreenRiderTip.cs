/*
 * Fills a pop-up with the current spot mission's tip. ShowRiderTip activates the object, reads the
 * mission and builds a rider from its tip rider ID. It then sets the tip text, picture and title
 * before pushing the screen. Awake must run first to find the child widgets.
 */
using UnityEngine;

public class UIScreenRiderTip : UIScreen 
{
	/// <summary>
	/// Instance.
	/// </summary>
	public static UIScreenRiderTip Instance;
	
	/// <summary>
	/// Rider texture
	/// </summary>
	protected UITexture m_RiderTexture;
	
	/// <summary>
	/// Localization of Tip text
	/// </summary>
	protected UILocalize m_RiderTipText;
	
	protected UILabel m_TipTitle;
	
	protected Mission m_DisplayedMission;
	
	/// <summary>
	/// Spot Rider scriptable object
	/// </summary>
	protected UIRider m_SpotRider;
	
	void Awake()
	{
		Instance = this;
		
		m_RiderTexture = transform.Find("Texture - Rider Texture").GetComponent<UITexture>();
		m_RiderTipText = transform.Find("Label - Tip Text").GetComponent<UILocalize>();
		m_TipTitle = (transform.Find("Label - Tip Title").GetComponent<UILabel>());
		

	}
	
	public void ShowRiderTip()
	{
		gameObject.SetActive(true);
		m_DisplayedMission = GameManager.Instance.CurrentSpot.Mission;
		m_SpotRider = UIRider.CreateRiderFromID(m_DisplayedMission.TipRiderID);
		
		SetTipLocalizationKey(m_DisplayedMission.TipLocalizationKey);
		
		SetRiderPicture(m_SpotRider.RiderPictureName);
		
		SetTipTitle(m_SpotRider.RiderName);
		
		PushScreen();
	}
	
	public override bool IsPopUp()
    {
        return true;
    }
	
	public void SetTipLocalizationKey(string tipKey)
	{
		m_RiderTipText.key = tipKey;
		
		// update
		m_RiderTipText.Localize();
	}
	
	public void SetRiderPicture(string picName)
	{
		// The texture is looked up by the current mission's tip rider ID, not by the picture name
		// passed in.
		Texture2D riderPicture = UIRider.GetRiderTextureFromID(GameManager.Instance.CurrentSpot.Mission.TipRiderID);
		
		// if not set or not found, use a default rider
		if (riderPicture == null)
		{
			// The fallback writes the default rider ID into the mission itself, so later lookups
			// on this mission get it too.
			GameManager.Instance.CurrentSpot.Mission.TipRiderID = "default_rider";
			riderPicture = UIRider.GetRiderTextureFromID(GameManager.Instance.CurrentSpot.Mission.TipRiderID);
			
		}
		
		
		
		
		m_RiderTexture.mainTexture = riderPicture;
		
		// update
		m_RiderTexture.MarkAsChanged();
	}
	
	public void SetTipTitle(string riderName)
	{
		// Every "$N" in the localized template becomes the rider name: "Tip by $N" with name Ana
		// gives "Tip by Ana".
		string _title = Localization.Localize("challenge_tip_title").Replace("$N", riderName);
		m_TipTitle.text = _title;
	}
	
	public void SetFeaturedBooster()
	{
		
	}
}
