/*
 * Paged help viewer in which three parallel inspector lists hold a title key, a text key and an
 * image for each page. ShowHelp copies one index of those lists into the localized labels and the
 * texture. Awake finds the labels, image and arrow buttons by child path, only logging warnings
 * when something is missing. Start validates the lists and sets the page count. Every page change
 * goes through ShowHelp, which also recolors the cursor buttons and hides the arrow at either end.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIScreenHelp:UIScreen 
{
	public static UIScreenHelp Instance;
	
	public List<string> m_HelpTitleKeys;
	public List<string> m_HelpKeys;
	public List<Texture> m_HelpImages;

	/// <summary>
	/// Set from m_HelpKeys.Count in Start; until then ShowHelp rejects every index.
	/// </summary>
	private int m_TotalHelps = 0;
	private int m_CurrentHelp = 0;

	private UILocalize m_TitleLocalize;
	private UILocalize m_TextLocalize;
	private UITexture m_DisplayedImage;
	private GameObject m_NextButton;
	private GameObject m_PreviousButton;

	[HideInInspector]
	public List<SB_HelpCursorButton> m_CursorButtons;

    private bool firstUpdate = true;

    void Awake()
	{
		Instance = this;
		
		Transform aux; 
	
		aux = transform.Find("Label - Help Title");
		if(aux!=null){
			m_TitleLocalize = aux.GetComponent<UILocalize>();
		}
		if(m_TitleLocalize==null){
			Debug.LogWarning("UIScreenHelp - Unable to find m_TitleLocalize");
		}
		
		aux = transform.Find("Label - Help Text");
		if(aux!=null){
			m_TextLocalize = aux.GetComponent<UILocalize>();
		}
		if(m_TextLocalize==null){
			Debug.LogWarning("UIScreenHelp - Unable to find m_TextLocalize");
		}
		
		aux = transform.Find("Help Image");
		if(aux!=null){
			m_DisplayedImage = aux.GetComponent<UITexture>();
		}
		if(m_DisplayedImage==null){
			Debug.LogWarning("UIScreenHelp - Unable to find m_DisplayedImage");
		}
		
		aux = transform.Find("LEFT/Image Button");
		if(aux!=null){
			m_PreviousButton = aux.gameObject;
		}
		if(m_PreviousButton==null){
			Debug.LogWarning("UIScreenHelp - Unable to find m_PreviousButton");
		}
		
		aux = transform.Find("RIGHT/Image Button");
		if(aux!=null){
			m_NextButton = aux.gameObject;
		}
		if(m_NextButton==null){
			Debug.LogWarning("UIScreenHelp - Unable to find m_NextButton");
		}
    }
	
	private void Start () 
	{
		if(!CheckHelpValues()){
			// Invalid lists are only logged; Start continues and the page count still comes from
			// m_HelpKeys.
			Debug.LogError("[UIScreenHelp] Clés ou images de tuto mal initialisées");
		}
		m_TotalHelps = m_HelpKeys.Count;
		ShowHelp(0);
	}
    
    private void Update()
    {
        // Shows page 0 once more on the first frame after Start.
        if(firstUpdate)
        {
            ShowHelp(0);
            firstUpdate = false;
        }
    }
	
	void UpdateCursors(){
		foreach(SB_HelpCursorButton b in m_CursorButtons){
			b.AdjustColor(m_CurrentHelp);
		}
	}
	
	/// <summary>
	/// Both arrows are enabled, then hidden at the ends: with 3 pages, index 0 hides previous and
	/// index 2 hides next; with 1 page both are hidden.
	/// </summary>
	void UpdateNextPreviousButtons(){
		m_NextButton.gameObject.SetActive(true);
		m_PreviousButton.gameObject.SetActive(true);
		if(m_CurrentHelp == 0){
			m_PreviousButton.SetActive(false);
		}
		if(m_CurrentHelp == m_TotalHelps - 1){
			m_NextButton.SetActive(false);
		}
	}
	
	private bool CheckHelpValues(){
		// Requires at least one page, equal counts in all three lists, no empty key and no null
		// image.
		if(m_HelpKeys.Count == 0 || m_HelpKeys.Count != m_HelpImages.Count || m_HelpTitleKeys.Count != m_HelpKeys.Count){
			return false;
		}
		foreach(string k in m_HelpKeys){
			if(k.Equals(string.Empty)){
				return false;
			}
		}
		foreach(string k in m_HelpTitleKeys){
			if(k.Equals(string.Empty)){
				return false;
			}
		}
		foreach(Texture t in m_HelpImages){
			if(t==null){
				return false;
			}
		}
		return true;
	}
	
	public void ShowHelp(int helpIndex){
		// An out-of-range index is ignored and the current page stays as it is.
		if(helpIndex < 0 || helpIndex >= m_TotalHelps){
			return;
		}
		m_CurrentHelp = helpIndex;
		
		m_TitleLocalize.key = m_HelpTitleKeys[helpIndex];
		m_TitleLocalize.Localize();
		
		m_TextLocalize.key = m_HelpKeys[helpIndex];
		m_TextLocalize.Localize();
		
		m_DisplayedImage.mainTexture = m_HelpImages[helpIndex];

		UpdateCursors();
		UpdateNextPreviousButtons();
	}
	
	public void ShowNextHelp(){
		if(m_CurrentHelp < m_TotalHelps - 1){
			m_CurrentHelp++;
			ShowHelp(m_CurrentHelp);
		}
	}
	
	public void ShowPreviousHelp(){
		if(m_CurrentHelp > 0){
			m_CurrentHelp--;
			ShowHelp(m_CurrentHelp);
		}
	}

    /// <summary>
    /// Unity calls OnEnable before the first Start, while m_TotalHelps is still 0, so that first
    /// call does nothing; later enables redraw the page that was current.
    /// </summary>
    void OnEnable()
    {
        ShowHelp(m_CurrentHelp);
    }
}
