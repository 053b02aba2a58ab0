/*
 * Receives NGUI button events and forwards them to the game's input state, the launcher and the
 * camera. Most actions come in press and release pairs that set one flag on
 * YREngineController.Instance.inputManager to true and then to false, so a held button keeps its
 * flag set until its release handler runs. The start buttons pick a left or right input layout and
 * side, and they are ignored while a tutorial is running. The bottom variants also flag a bottom
 * take-off first.
 */
using UnityEngine;


/// <summary>
/// 
/// ce script est associé a UI_SCRIPTS (object en ngui sous UI_ROOT)
/// 
/// </summary>
public class UIActionsDispatcher : MonoBehaviour {


    public YRLauncher launcher;

    public YRInputLayoutManager inputLayoutManager;

	
	/// <summary>
	/// Without a launcher the component removes itself, so the debug GUI, settings and reset
	/// handlers never run against a null launcher. Destroy(this) removes only this component, not
	/// its game object.
	/// </summary>
	void Start () {
        if (launcher == null)
        {
            Debug.LogWarning("LAUNCHER NOT FOUND DESTROY");
            Destroy(this);
        }

    }



    /// <summary>
    /// NGUI CLICK EVENT
    /// </summary>
    public void ToggleGUI()
    {
        launcher.ToggleDebugGUI();
    }

    public void PressUp()
    {
        // The flag stays true until ReleaseUp runs; if the release event never arrives, the input
        // stays held.
        YREngineController.Instance.inputManager.SetUpArrow(true);
    }

    public void ReleaseUp()
    {
        YREngineController.Instance.inputManager.SetUpArrow(false);


    }

    public void OverUp()
    {
        Debug.Log("OVER");
    }



    public void PressDown()
    {
        YREngineController.Instance.inputManager.SetDownArrow(true);

    }

    public void ReleaseDown()
    {
        YREngineController.Instance.inputManager.SetDownArrow(false);
    }

    #region ACTIONS

    public void PressStall()
    {
        Debug.Log("Receive event Press Stall");
        YREngineController.Instance.inputManager.SetStall(true);
    }

    public void ReleaseStall()
    {
        YREngineController.Instance.inputManager.SetStall(false);
    }


    public void PressCutback()
    {
        Debug.Log("Receive event Press Cutback");
        YREngineController.Instance.inputManager.SetCutback(true);
    }

    public void ReleaseCutback()
    {

        YREngineController.Instance.inputManager.SetCutback(false);
    }


    public void PressTube()
    {
        Debug.Log("Receive event Press Tube");
        YREngineController.Instance.inputManager.SetTube(true);
    }

    public void ReleaseTube()
    {
        YREngineController.Instance.inputManager.SetTube(false);
    }


    public void PressTricks()
    {
        YREngineController.Instance.inputManager.SetTricks(true);
    }

    public void ReleaseTricks()
    {
        YREngineController.Instance.inputManager.SetTricks(false);
    }

    public void PressStartLeft()
    {
        // Returning early leaves both the layout and the side unchanged during the tutorial.
        if (TutorialManager.InTutorial())
        {
            return;
        }
        if (AppParams.Instance.logInputs)
        {
            Debug.Log("Press Start L");
        }

        inputLayoutManager.ShowLeftLayout();
        YREngineController.Instance.inputManager.SetLeft();
    }

    public void PressStartRight()
    {
        if (TutorialManager.InTutorial())
        {
            return;
        }
        if (AppParams.Instance.logInputs)
        {
            Debug.Log("Press Start R");
        }
        inputLayoutManager.ShowRightLayout();
        YREngineController.Instance.inputManager.SetRight();
    }

    public void PressStartBottomLeft()
    {
        if (TutorialManager.InTutorial())
        {
            return;
        }
        Debug.Log("Press Start Bottom L");
        // This goes through InputManager.Instance directly, while the side is set through the
        // engine controller's inputManager field.
        InputManager.Instance.SetBottomTakeOff();
        inputLayoutManager.ShowLeftLayout();
        YREngineController.Instance.inputManager.SetLeft();
    }

    public void PressStartBottomRight()
    {
        if (TutorialManager.InTutorial())
        {
            return;
        }

        Debug.Log("Press Start Bottom R");
        InputManager.Instance.SetBottomTakeOff();
        inputLayoutManager.ShowRightLayout();
        YREngineController.Instance.inputManager.SetRight();
    }

    public void PressCam()
    {
        Debug.Log("Receive event Press Cam");
    }

    /// <summary>
    /// The camera changes on release; the press handler only logs.
    /// </summary>
    public void ReleaseCam()
    {
        YREngineController.Instance.engine.ChangeCam();
    }


    public void ToggleSettings()
    {
        launcher.ToggleConfigGUI();
    }

    public void Reset()
    {
        launcher.ResetEngine();
    }

    #endregion

}
