/*
 * Shows the name, price and availability of the booster chosen in one UIBoosterButtonGroup. Start
 * localizes the name from the BoosterName key. UpdateBoosterDetails reads the group's current
 * selection and shows its price, or hides the price block when nothing is selected.
 */
using UnityEngine;

public class UIBoosterDetail : MonoBehaviour 
{
	public UIBoosterButtonGroup BoosterGroupToDisplay;
	public string BoosterName;
	
	
	private Booster m_BoosterToDisplay;
	
	private GameObject m_PriceDisplay;
	private UILocalize m_BoosterName;
	private UILabel m_BoosterPrice;
	private GameObject m_UnavailableMark;
	
	void Awake()
	{
		if (BoosterGroupToDisplay == null)
		{
			Debug.LogError("[UIBoosterDetail] No UIBoosterButtonGroup to display");
		}
		
		m_PriceDisplay = transform.Find("Price").gameObject;
		
		m_BoosterName = transform.Find("Label - Booster Name").GetComponent<UILocalize>();
		
		m_BoosterPrice = transform.Find("Price/Label - Booster Price").GetComponent<UILabel>();

		m_UnavailableMark = transform.Find("UNAVAILABLE").gameObject;
	}
	
	// Use this for initialization
	void Start () 
	{	
		m_BoosterName.key = BoosterName;
		m_BoosterName.Localize();
		UpdateBoosterDetails();
	}

	public void UpdateBoosterDetails()
	{
		// This class only hides the unavailable mark, when the group is unlocked; nothing here
		// shows it again.
		if (BoosterGroupToDisplay.IsLocked == false)
		{
			if (m_UnavailableMark != null)
			{
				m_UnavailableMark.SetActive(false);
			}
			else
			{
				Debug.Log("Unavailable Mark not found !");
			}
		}


		/* Get Selected Booster*/
		
		m_BoosterToDisplay = BoosterGroupToDisplay.SelectedBooster;
		
		if (m_BoosterToDisplay != null)
		{
			m_PriceDisplay.SetActive(true);
			m_BoosterPrice.text = m_BoosterToDisplay.Price.ToString();
			m_BoosterPrice.MarkAsChanged();
		}
		else
		{
			m_PriceDisplay.SetActive(false);
		}
	}
}
