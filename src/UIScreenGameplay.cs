/*
 * Gameplay HUD screen that lets gameplay code show or dismiss score, action, tube and restart
 * alerts through the static Instance, without holding its own references to the widgets. Awake
 * finds each of the four widgets by child path and throws if any is missing, so every later method
 * assumes they are non-null.
 */
using UnityEngine;

public class UIScreenGameplay :UIScreen 
{
	/// <summary>
	/// Assigned in Awake; if several of these screens awake, the last one wins.
	/// </summary>
	public static UIScreenGameplay Instance;
    
    protected HUDAlert ScoreAlert;
    protected HUDAlert ActionAlert;
    protected HUDAlert TubeAlert;
    protected HUDEventAlert restartAlert;

    private string res;

    void Awake()
	{
		Instance = this;
		
		try {
			ScoreAlert = transform.Find("BOTTOM/Score Alert").GetComponent<HUDAlert>();
			ActionAlert = transform.Find("BOTTOM/Action Alert").GetComponent<HUDAlert>();
			TubeAlert = transform.Find("RIGHT SIDE/Tube Alert").GetComponent<HUDAlert>();
            restartAlert = transform.Find("TOP/RestartAlert").GetComponent<HUDEventAlert>();
			// A missing child makes Find return null and the chained GetComponent throw, while a
			// child without the component yields null here; both cases end in the same exception
			// from the catch below.
			if(ScoreAlert==null || ActionAlert == null || TubeAlert==null || restartAlert == null){
				throw new System.NullReferenceException("UIScreenGameplay - Unable to find some UIComponents");
			}
		}
		catch{
			throw new System.NullReferenceException("UIScreenGameplay - Unable to find some UIComponents");
		}
	}
	
	
	public void Start () 
	{
	}

    public void ShowScoreAlert(int score)
    {
        // Zero or negative scores show nothing; a score of 25 is shown as "+25", here in the
        // orange from ColorSet.
        if (score > 0)
        {
            res = "+" + score.ToString();
            ScoreAlert.ShowAlertDirectText(res, string.Empty, ColorSet.Instance.YROrange);
        }
    }

    public void ShowScoreAlert(int score, Color color)
    {
        if (score > 0)
        {
            res = "+" + score.ToString();
            ScoreAlert.ShowAlertDirectText(res, string.Empty, color);
        }
    }

    public void ShowActionAlert(string titleKey, string subtitleKey, Color color)
    {
        ActionAlert.ShowAlertDirectText(titleKey, subtitleKey, color);
    }

    public void ShowActionAlertDelayed(string titleKey, string subtitleKey, Color color)
    {
        ActionAlert.ShowAlertIfPossible(titleKey, subtitleKey, color);
    }

    public void ShowTubeAlert(string titleKey, string subtitleKey)
    {
        TubeAlert.ShowAlertDirectText(titleKey, subtitleKey, Color.black);
    }

    public void ShowRestartAlert()
    {
        restartAlert.Show();
    }

    public void DismissScoreAlert()
    {
        ScoreAlert.DismissAlert();
    }

    public void DismissActionAlert()
    {
        ActionAlert.DismissAlert();
    }

    public void DismissTubeAlert()
    {
        TubeAlert.DismissAlert();
    }

    public void DismissRestartAlert()
    {
        restartAlert.Hide();
    }

    /// <summary>
    /// Dismisses the four alerts owned by this screen, then hides the tube and cutback info panels
    /// at once through their own singletons, which must already exist.
    /// </summary>
    public void DismissAllAlerts()
    {
        DismissScoreAlert();
        DismissActionAlert();
        DismissTubeAlert();
        DismissRestartAlert();

        // Une sécurité pour ces messages particuliers :
        UITubeInfo.Instance.HideImmediatly();
        UICutbackInfo.Instance.HideImmediatly();
    }

}
