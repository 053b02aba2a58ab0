/*
 * A debug-menu button whose DebugFunctions value, chosen in the Inspector, sets both its label and
 * what a click does. Awake writes the enum member name into the child Label and looks up a
 * Localization component. OnClick, sent by NGUI, then dispatches on the value, mostly to methods
 * of the GameManager singleton, or toggles the console.
 */
using System;
using Parse;
using UnityEngine;

public class DebugButton : MonoBehaviour
{
    public DebugFunctions m_Function;
    protected UILabel m_ButtonLabel;
    protected Localization m_Localization;
    // === PRIVATE METHODS ==========================================================================
    void Awake()
    {
        // Needs a child named "Label" with a UILabel, or the text assignment below throws; the
        // label then reads the enum member name, for example AddOneLife.
        m_ButtonLabel = transform.Find("Label").GetComponent<UILabel>();
        // -- set function name in button label
        m_ButtonLabel.text = m_Function.ToString();

        // -- get localization component
        m_Localization = FindObjectOfType<Localization>();
        // ------------------------------
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        switch (m_Function)
        {
            case DebugFunctions.UnlockRegion:
                {
                    // undefined means no region is selected, so there is nothing to unlock.
                    if (UICameraAnimator.Instance.CurrentRegion.RegionUniqueID != Enumerations.RegionID.undefined)
                        Singleton<GameManager>.Instance.UnlockRegion(UICameraAnimator.Instance.CurrentRegion.RegionUniqueID);
                    break;
                }

            case DebugFunctions.UnlockSpot:
                {
                    Singleton<GameManager>.Instance.UnlockNextSpot();
                    break;
                }

            case DebugFunctions.AddOneLife:
                {
                    Singleton<GameManager>.Instance.IncreaseUserLives();
                    break;
                }

            case DebugFunctions.RetireOneLife:
                {
                    Singleton<GameManager>.Instance.DecreaseUserLives();
                    break;
                }

            case DebugFunctions.SaveUserToParse:
                {
                    break;
                }

            case DebugFunctions.SaveUserLocal:
                {
                    break;
                }
            case DebugFunctions.LoadUserLocal:
                {
                    break;
                }

            case DebugFunctions.UpdateWorldMap:
                {
                    Singleton<GameManager>.Instance.UpdateWorldMapAfterUserModification();
                    break;
                }
            case DebugFunctions.LogoutParse:
                {
                    Singleton<GameManager>.Instance.Logout();
                    break;
                }
            case DebugFunctions.SAVE:
                {
                    Singleton<GameManager>.Instance.Save();
                    break;
                }
            case DebugFunctions.DeleteXML:
                {
                    // The local user file is deleted by its fixed name, user_config.xml, through
                    // GameManager.
                    Singleton<GameManager>.Instance.DeleteXML("user_config.xml");
                    break;
                }
            case DebugFunctions.ShowConsole:
                {
                    // Console.show is a static flag, so every button set to ShowConsole flips the
                    // same console on or off.
                    Console.show = !Console.show;
                    break;
                }
            case DebugFunctions.SwitchLanguage:
                {
                    SwitchLanguage();
                    break;
                }
        }
    }

    // === PUBLIC METHODS ===========================================================================
    public void SwitchLanguage()
    {
        if (m_Localization == null)
            return;
    }

    /// <summary>
    /// Unity stores this enum in serialized fields as its integer value, so inserting or reordering
    /// members changes which function existing buttons in scenes run; new members belong at the
    /// end.
    /// </summary>
    public enum DebugFunctions
    {
        UnlockRegion,
        UnlockSpot,
        AddOneLife,
        RetireOneLife,
        SaveUserToParse,
        LoadUserFromParse,
        SaveUserLocal,
        LoadUserLocal,
        UpdateWorldMap,
        LogoutParse,
        SAVE,
        DeleteXML,
        ShowConsole,
        LinkAccounts,
        SwitchLanguage
    }
}
