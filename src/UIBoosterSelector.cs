/*
 * Gathers the booster button groups and booster detail panels under this object, builds the list
 * of boosters picked in those groups, and publishes it to BoosterManager.CurrentlySelectedBoosters
 * before refreshing every detail panel. Start and OnEnable both run initialization, and the static
 * Instance guard keeps setup to one run per selector becoming Instance. OnDisable clears each
 * group's pick, and clearing always ends by publishing the selection again and refreshing the
 * details.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class UIBoosterSelector : MonoBehaviour
{
    /// <summary>
    /// Holds the selector that last ran initialization, and is never reset here, so it stays set
    /// after this object is disabled.
    /// </summary>
    public static UIBoosterSelector Instance;

    /* =============================================================================================== */
    [Tooltip("Ne rien ajouter manuellement")]
    public List<UIBoosterButtonGroup> m_BoosterButtonGroup = new List<UIBoosterButtonGroup>();
    [Tooltip("Boosters n'etant pas fils du UIBoosterSelector")]
    public List<UIBoosterButtonGroup> m_ManuallyAddedButtonGroups = new List<UIBoosterButtonGroup>();
    /* =============================================================================================== */
    [Tooltip("Ne rien ajouter manuellement")]
    public List<UIBoosterDetail>      m_UIBoosterDetails       = new List<UIBoosterDetail>();

    /* =============================================================================================== */
    void Start()       { InitializeBoosterSelector(); }

    /* =============================================================================================== */
    void OnEnable()    { InitializeBoosterSelector(); }

    /* =============================================================================================== */
    void OnDisable()   { ClearAllSelectedBoosters();  }

    /* =============================================================================================== */
    /// <summary>
    /// Initialize les boutons et affiche les details du bouton actifs
    /// </summary>
    public void InitializeBoosterSelector()
    {
        // On first activation OnEnable and Start both call this, so the second call returns here;
        // re-enabling the same selector also returns here, keeping the lists already found.
        if (Instance == this)
            return;

        // Runs before the lists are rebuilt, so it clears the groups found by the previous
        // initialization (none on the very first run) and publishes that state.
        ClearAllSelectedBoosters();

        Instance = this;

        // Trouve la liste des boutons de la page de selection de booster
        m_BoosterButtonGroup = new List<UIBoosterButtonGroup>(transform.GetComponentsInChildren<UIBoosterButtonGroup>());
        // Contient les boutons qui ne sont pas fils direct du UIBoosterSelector
        m_BoosterButtonGroup.AddRange(m_ManuallyAddedButtonGroups);
        // Trouve le detail des boosters
        GetBoosterDetails();
    }

    /* =============================================================================================== */
    public void GetBoosterDetails()
    {
        // Only children are searched, so panels outside this hierarchy are not refreshed.
        m_UIBoosterDetails = new List<UIBoosterDetail>(transform.GetComponentsInChildren<UIBoosterDetail>());
    }

    /* =============================================================================================== */
    public List<Booster> GetCurrentlySelectedBoosters()
    {
        List<Booster> currentlySelectedBoosters = new List<Booster>();

        foreach (UIBoosterButtonGroup buttonGroup in m_BoosterButtonGroup)
        {
            // Groups without a pick are skipped, so three groups with one pick yield a one-element
            // list.
            if (buttonGroup.SelectedBooster != null)
                currentlySelectedBoosters.Add(buttonGroup.SelectedBooster);
        }

        return currentlySelectedBoosters;
    }

    /* =============================================================================================== */
    public void UpdateGameManagerSelectedBoosterList()
    {
        // The manager's list is replaced first so the detail panels refreshed next can read the
        // new selection.
        BoosterManager.CurrentlySelectedBoosters = new List<Booster>(GetCurrentlySelectedBoosters());

        UpdateUIBoosterDetails();
    }

    /* =============================================================================================== */
    /// <summary>
    /// Fonction permetant de metre a jour la description des boosters
    /// </summary>
    public void UpdateUIBoosterDetails()
    {
        foreach (var boosterDetail in m_UIBoosterDetails)
        {
            boosterDetail.UpdateBoosterDetails();
        }
    }

    /* =============================================================================================== */
    public void ClearAllSelectedBoosters()
    {
        foreach (var buttonGroup in m_BoosterButtonGroup)
        {
            buttonGroup.ClearSelectedBooster();
        }

        UpdateGameManagerSelectedBoosterList();
    }
}
