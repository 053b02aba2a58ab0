/*
 * Keeps the HUD's booster icons in step with the game manager's active boosters. Awake indexes the
 * inspector list by boosterType. Start hides every icon, then enables one for each active tube or
 * trick booster and subscribes to the rider's booster-use events so each use highlights its icon.
 * Every show or hide calls Reposition on the grid so the visible icons close up. OnDisable removes
 * the event handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameplayBoostersView : MonoBehaviour
{
    public UIGrid boosterGrid;
    public List<GameplayBoosterView> boosterReferences;

    private Dictionary<GameplayBoosterType, GameplayBoosterView> boosters;

    private Dictionary<string, float> gameplayBoostValues;

    private YRRiderCtrl riderCtrl;

    private void Awake()
    {
        if (boosterGrid == null)
        {
            Debug.LogError("[GameplayBoostersView] - missing boosterGrid public reference");
        }
        if (boosterReferences == null)
        {
            Debug.LogError("[GameplayBoostersView] - missing boostersreference public reference");
        }
        boosters = new Dictionary<GameplayBoosterType, GameplayBoosterView>();
        // Dictionary.Add throws on a repeated key, so two views with the same boosterType in
        // boosterReferences make Awake fail.
        PopulateBoosterList();
    }

    private void Start()
    {
        riderCtrl = YREngineController.Instance.riderCtrl;
        YRRiderCtrl.OnUseTubeBooster += HighlightTubeBooster;
        YRRiderCtrl.OnUseTrickBooster += HighlightTrickBooster;

        // Clears every icon first, so only boosters listed as active at this moment end up
        // visible.
        DisableAll();

        List<Booster> activeBoosters = Singleton<GameManager>.Instance.ActiveBoosters;

        foreach (Booster booster in activeBoosters)
        {
            InitBoosterView(booster);
        }
    }

    private void OnDisable()
    {
        Debug.Log("Disable Booster events");
        YRRiderCtrl.OnUseTubeBooster -= HighlightTubeBooster;
        YRRiderCtrl.OnUseTrickBooster -= HighlightTrickBooster;
    }

    private void PopulateBoosterList()
    {
        foreach (GameplayBoosterView boosterView in boosterReferences)
        {
            boosters.Add(boosterView.boosterType, boosterView);
        }
    }

    private void InitBoosterView(Booster booster)
    {
        // Matches by substring, and tube is tested first: an id containing "boost_tube" becomes
        // TUBE even if it also contains "boost_trick". Ids containing neither are ignored.
        if (booster.BoosterId.Contains("boost_tube"))
        {
            EnableBoosterIcon(GameplayBoosterType.TUBE, booster.BoosterStat);
        }
        else if (booster.BoosterId.Contains("boost_trick"))
        {
            EnableBoosterIcon(GameplayBoosterType.TRICK, booster.BoosterStat);
        }
    }

    public void EnableBoosterIcon(GameplayBoosterType type, string strStat)
    {
        if (boosters.ContainsKey(type))
        {
            GameplayBoosterView boosterView = boosters[type];
            // The stat must be set before Enable, because Enable reads boosterStat to decide
            // whether the max badge shows.
            boosterView.boosterStat = GetStatFromString(strStat);
            boosterView.Enable();
            boosterGrid.Reposition();
        }
        else
        {
            Debug.Log("[GameplayBoostersView] - BoosterView not found");
        }
    }

    public void DisableAll()
    {
        foreach (GameplayBoosterView boosterView in boosterReferences)
        {
            boosterView.Disable();
        }
        boosterGrid.Reposition();
    }


    public void DisableBoosterIcon(GameplayBoosterType type)
    {
        if (boosters.ContainsKey(type))
        {
            boosters[type].Disable();
            boosterGrid.Reposition();
        }
        else
        {
            Debug.Log("[GameplayBoostersView] - BoosterView not found");
        }
    }

    public void HighlightBooster(GameplayBoosterType type)
    {
        if (boosters.ContainsKey(type))
        {
            // Each use keeps the icon animating for 2 seconds.
            boosters[type].Highlight(2f);
        }
        else
        {
            Debug.Log("[GameplayBoostersView] - BoosetView not found");
        }
    }

    private void HighlightTubeBooster()
    {
        HighlightBooster(GameplayBoosterType.TUBE);
    }

    private void HighlightTrickBooster()
    {
        HighlightBooster(GameplayBoosterType.TRICK);
    }

    private GameplayBoosterStat GetStatFromString(string strStat)
    {
        // Only the exact, case-sensitive string "max" gives MAX. "Max", an empty string or null
        // all give NORMAL.
        if (strStat == "max")
        {
            return GameplayBoosterStat.MAX;
        }
        else
        {
            return GameplayBoosterStat.NORMAL;
        }
    }
}
