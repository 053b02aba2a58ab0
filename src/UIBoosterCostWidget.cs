using UnityEngine;

public class UIBoosterCostWidget : MonoBehaviour 
{
	public static UIBoosterCostWidget Instance;

	GameObject m_WidgetGameObject;
	UILabel m_TotalLabel;
	
	int m_TotalToDisplay;
	

	void Awake()
	{
		Instance = this;
		m_WidgetGameObject = this.transform.gameObject;
	}
	// Use this for initialization
	void Start () 
	{
		m_TotalLabel = transform.Find("Label - Total").GetComponent<UILabel>();
		if (m_TotalLabel == null)
		{
			Debug.LogError("[UIBoosterCostWidget] Can't find label to display total");
		}

		// UpdateWidget runs on every change of the selection. The widget is removed from
		// that list when it is destroyed.
		BoosterManager.CallbackOnSelectedBoostersChange.Add(UpdateWidget);

		UpdateWidget();
	}


	void OnDestroy()
	{
		BoosterManager.CallbackOnSelectedBoostersChange.Remove(UpdateWidget);
	}

	/* INTERFACE */
	
	public void UpdateWidget() 
	{ 
		UpdateTotalToDisplay();

		UpdateLabel();
	}

	/* UTILITIES */
	
	private void UpdateTotalToDisplay()
	{
		m_TotalToDisplay = BoosterManager.GetBoosterSelectionTotalPrice();
	}

	private void UpdateLabel()
	{
		// The total is shown as a negative number to mark it as a cost, so 25 shows as -25.
		int display = m_TotalToDisplay * -1;
		m_TotalLabel.text = display.ToString();
		m_TotalLabel.MarkAsChanged();

		// Deactivating this object stops the widget showing a zero total.
		if (m_TotalToDisplay == 0)
		{
			m_WidgetGameObject.SetActive(false);
		}
		else
		{
			m_WidgetGameObject.SetActive(true);
		}
	}
	

}
