/*
 * Screen that fills its ask-update label with the localized outdated-version text at Start. When
 * no label is assigned, it looks the label up by its child path.
 */
using UnityEngine;

public class UIScreenUpdateVersion : UIScreen
{
	public static UIScreenUpdateVersion Instance;
	
	public UILabel m_AskUpdateTextInfo;
	
	void Awake()
	{
		Instance = this;
		
		if (m_AskUpdateTextInfo == null)
		{
			m_AskUpdateTextInfo = transform.Find("Label - Ask Update").GetComponent<UILabel>();
		}
	}
	
	void Start()
	{
		if (m_AskUpdateTextInfo != null)
		{
			m_AskUpdateTextInfo.text = Localization.Localize("common_text_outdate_version");
		}
	}
}
