/*
 * Shows the current mission's challenges during gameplay as rows in an NGUI grid. Awake builds a
 * pool of widgets from the grid's children, adding copies of a model widget when the grid has
 * fewer than five, and hides them all. InitChallengeDisplay then reads the mission from
 * GameplayManager and fills one widget per challenge, recording which widget belongs to which
 * challenge id. UpdateChallengeDisplay and Refresh later find widgets through that map to update
 * their text and state color. In competition mode the whole display deactivates itself in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChallengesDisplayGameplay : MonoBehaviour {

    public UIGrid challengesGrid;

    public YRMission mission;

    public List<UIChallengeWidget> challengeWidgetList;
    /// <summary>
    /// Maps a challenge id to its index in challengeWidgetList; only AddChallenge fills it.
    /// </summary>
    public Dictionary<int,int> challengeWidgetMatcher;
    /// <summary>
    /// Count of widgets used so far, which is also the index of the next free widget.
    /// </summary>
    public int nbChallenges = 0;


    public GameObject challengeWidgetModel;

    /// <summary>
    /// The list and dictionary must exist before InitGrid fills them, and the widget model before
    /// InitGrid adds the missing widgets from it.
    /// </summary>
    void Awake()
    {
        InitChallenges();
        InitChallengeWidgetModel();
        InitGrid();
    }

    void Start()
    {
        if (Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.CompetitionMode)
        {
            gameObject.SetActive(false);
        }
    }

    //La première fois que l'on load un défi
    public void InitChallengeDisplay()
    {
        InitMission();
       
        LoadChallenges();

        if (AppParams.Instance.logChallenges)
        {
            Debug.Log(mission.ToString());

        }
    }

    private void InitChallenges()
    {
        // The 5 is only the initial capacity; the list still grows if the grid has more children.
        challengeWidgetList = new List<UIChallengeWidget>(5); //Max challenges number is 5 
        challengeWidgetMatcher = new Dictionary<int, int>();
    }


    private void InitGrid()
    {
        if (challengesGrid == null)
        {
            challengesGrid = gameObject.GetComponent<UIGrid>();
            if (challengesGrid == null)
            {
                Debug.LogError("No grid found !");
            }
        }

        // The loop bound is inclusive: with 3 children this adds widgets for i = 3, 4 and 5,
        // leaving six children.
        if (challengesGrid.transform.childCount < 5)
        {
            Debug.LogWarning("Ajout automatique des Widgets manquants");
            //on ajoute les childs manuellement si c'est necessaire

            for ( int i = challengesGrid.transform.childCount; i <= 5; i++)
            {
                GameObject nChallengeWgt = Instantiate(challengeWidgetModel) as GameObject;
                nChallengeWgt.transform.parent = challengesGrid.transform;
                // Setting the parent keeps the world transform, so the local scale is set back to
                // one to match the other rows.
                nChallengeWgt.transform.localScale = Vector3.one;
                nChallengeWgt.name = "ManuallyAddedWgt" + i;

            }
        }

        //tout les challengeWidgets sont des childs de la grille
        for (int i = 0; i < challengesGrid.transform.childCount; i++)
        {
            try
            {
                Transform transform = challengesGrid.transform.GetChild(i);
                challengeWidgetList.Add(transform.GetComponent<UIChallengeWidget>());
                // Every widget starts hidden; AddChallenge shows only the widgets it fills.
                transform.gameObject.SetActive(false);//inactif par défaut
            }
            catch
            {
                Debug.LogError("Error pendant le mapping des widgets a la grille");
            }

        }



    }


    private void InitChallengeWidgetModel()
    {
        if (challengeWidgetModel == null)
        {
            challengeWidgetModel = Resources.Load("Widgets/ChallengeWgtModel") as GameObject;
            if (challengeWidgetModel == null)
            {
                Debug.LogError("ChallengeWidget not found !");
            }
        }
    }


    private void InitMission()
    {
        if (AppParams.Instance.logChallenges)
        {
            Debug.Log("Mission Displayer - Looking for mission ... ");
        }
        // This can be null, in which case LoadChallenges logs an error and returns without filling
        // any widget.
        mission = GameplayManager.Instance.engineMission;
        if (mission == null)
        {
            if (AppParams.Instance.logChallenges)
            {
                Debug.LogError("Mission Displayer - No mission found !");
            }
        }
        else
        {
            if (AppParams.Instance.logChallenges)
            {
                Debug.Log("Mission Displayer - Mission found !");
            }

        }
    }


    private void LoadChallenges()
    {

        if (mission == null)
        {
            Debug.LogError("NOPE Mission is null !");
            return;
        }
        // Widgets are filled in the order the dictionary enumerates challenge types, and within
        // each type in the order of its collection.
        foreach (YRChallengeType key in mission.challenges.Keys)
        {

            foreach (YRChallenge challenge in mission.challenges[key])
            {

                AddChallenge(challenge.idChallenge,challenge.challengeType, challenge.GetIconName(), challenge.ToStringForGameplay());
            }
        }


    }


    private void AddChallenge(int id, YRChallengeType type, string iconName, string text)
    {

        // If there are more challenges than widgets, this index runs past the list and throws.
        UIChallengeWidget widget = challengeWidgetList[nbChallenges];
        widget.gameObject.name = YRChallenge.GetChallengeName(type) ;
        widget.SetIcon(iconName);
        widget.SetText(text);
        // Dictionary.Add throws on an id that is already mapped. Nothing here clears the map or
        // nbChallenges, so loading the same mission twice fails at its first challenge.
        challengeWidgetMatcher.Add(id, nbChallenges);
        widget.Show();
        nbChallenges++;

    }

    public void UpdateChallengeDisplay(YRChallenge challenge)
    {

        // The indexer throws KeyNotFoundException for a challenge that AddChallenge never mapped.
        UIChallengeWidget widget = challengeWidgetList[challengeWidgetMatcher[challenge.idChallenge] ];
        if (widget != null)
        {
            //il existe quoi
            widget.SetText(challenge.ToStringForGameplay());
            widget.SetColor(GetColorByState(challenge.challengeState));
        }
        else if (AppParams.Instance.logChallenges)
        {
            Debug.LogWarning("challengeWgt == null ....");
        }

    }


    /// <summary>
    /// Needs the mission set by InitChallengeDisplay; before that, reading mission.challenges
    /// throws on null.
    /// </summary>
    public void Refresh()
    {
        foreach (YRChallengeType key in mission.challenges.Keys)
        {
            foreach (YRChallenge challenge in mission.challenges[key])
            {
                UpdateChallengeDisplay(challenge);
            }
        }
  }



    private Color GetColorByState(YRChallengeState state)
    {
        Color color = Color.white;
        // INACTIVE is drawn like PROGRESS and TEMPFAILED like FAILED, so only three colors appear;
        // any other state stays white.
        switch (state)
        {
            case YRChallengeState.INACTIVE:
            case YRChallengeState.PROGRESS:
                color = ColorSet.Instance.ChallengeInProgress;
                break;


            case YRChallengeState.TEMPFAILED :
            case YRChallengeState.FAILED:
                color = ColorSet.Instance.ChallengeFailed;
                break;


            case YRChallengeState.SUCCESS:
                color = ColorSet.Instance.ChallengeSucceeded;
                break;

            default:
                Debug.Log("WATZE ? let's return white ... "); 
                break;
        }

        return color ; 
    }





}
