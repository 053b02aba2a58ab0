using UnityEngine;

/// <summary>
/// Routes deep-link actions to a scene. Static fields keep the target scene and the pending action
/// until that scene's DLScene can run the action.
/// </summary>
public class DeepLinkManager : MonoBehaviour {

	public static DeepLinkManager Instance;

	public static string Instruction1 = "WorldMap.regionmap.r01_usa_eastcoast";
	public static string Instruction2 = "Quiver.show_Product.wooden_bodyboard";
	
	public static string Instruction3 = "WorldMap.show_Tricks";
	public static string Instruction5 = "WorldMap.show_Tricks";
	public static string Instruction6 = "WorldMap.show_Tricks";
	public static string Instruction7 = "WorldMap.show_Tricks";

	public enum DeepLinkTarget { 
		NONE,
		INVITE_FRIENDS,
		QUIVER_BODYBOARD,
		QUIVER_FINS,
		QUIVER_TSHIRT,
		QUIVER_BOARDSHORT
		};

	public static System.Collections.Generic.List<DeepLinkHighlight> Highlights = new System.Collections.Generic.List<DeepLinkHighlight>();
	public static DLScene.DLSceneType SceneTarget = DLScene.DLSceneType.NOT_SET;
	public static DeepLinkTarget CurrentTarget;
	private static DLScene currentDLScene;
	
	/// <summary>
	/// Each read searches the scene again instead of reusing the cached field. It yields null when
	/// the current scene has no "Deep Link Node".
	/// </summary>
	public static DLScene CurrentDLScene { 
		get{ currentDLScene = GetCurrentScene (); return currentDLScene; }
	}

	public static DLScene.DLSceneType Current;
	public static string PendingCustomAction;
	
	void Awake () {
		Instance = this;
	}
	
	void Start () {
		SwrveComponent.Instance.SDK.GlobalCustomButtonListener = new CustomButtonListener();	
	}

	/// <summary>
	/// INVITE_FRIENDS stays pending frame after frame. It fires once the player is logged in to
	/// Facebook and in the world map, then resets to NONE.
	/// </summary>
	void Update () {		
		switch (CurrentTarget) {
			case DeepLinkTarget.INVITE_FRIENDS:
			Debug.LogWarning("Case");
				if(FB.IsLoggedIn && SceneManager.InWorldMap ()) {
					FacebookFeaturesManager.Instance.InviteFriendsToPlay ();
					CurrentTarget = DeepLinkTarget.NONE;
				}
			break;	
			case DeepLinkTarget.QUIVER_BODYBOARD:
				if(SceneManager.InWorldMap ()) {
				}
			break;
			default:
				break;
			}
  	}
		
	/// <summary>
	/// Handles custom button actions from Swrve in-app messages. The exact string "invite_friends"
	/// waits for the world map; any other action is a deep link.
	/// </summary>
	private class CustomButtonListener : Swrve.Messaging.ISwrveCustomButtonListener
	{	
		public void OnAction(string customAction)
		{
			Debug.Log("[DeepLinkManager] Receiving deep link custom action");

			if(customAction.Equals("invite_friends"))
			{
				CurrentTarget = DeepLinkTarget.INVITE_FRIENDS;
			}
			else
				DeepLinkStart(customAction);
		}
	}

	/// <summary>
	/// The first dot-separated token picks the scene, and only the spellings listed match, e.g.
	/// "WorldMap.show_Tricks" gives WORLDMAP. The whole string becomes the pending action. An
	/// unknown token logs and returns, leaving the previous pending state as it was.
	/// </summary>
	public static void DeepLinkStart (string customAction) {
		char[] period = {'.'};		
		string[] tokens =  customAction.Split(period);
		
		//grab first element to find DL Instance
		DLScene.DLSceneType _target;
		string parse = tokens[0];
			if(parse.Equals("Quiver") || parse.Equals("quiver")) {
				_target = DLScene.DLSceneType.QUIVER;
			} else if (parse.Equals("WorldMap") || parse.Equals("worldmap") || parse.Equals("worldMap")) {
				_target = DLScene.DLSceneType.WORLDMAP;
			} else if (parse.Equals("Login") || parse.Equals("login") || parse.Equals("logIn")) {
				_target = DLScene.DLSceneType.LOGIN;
			} else if (parse.Equals("Gameplay") || parse.Equals("gameplay") || parse.Equals("gamePlay")) {
			_target = DLScene.DLSceneType.GAMEPLAY;
			} else {
			Debug.LogError ("[DeepLinkManager] Deep Link : Can't find Scene target");
				return;
			}
			
			Debug.Log ("ABOUT TO MOVE TO SCENE");
			PendingCustomAction = customAction;
			SceneTarget = _target;
			DeepLinkMoveToScene ();
	}
	
	/// <summary>
	/// If already in the target scene, runs the action now and clears it and the target. Otherwise
	/// navigates, and SetCurrentScene handles the action when the new scene reports in. A scene
	/// with no Deep Link Node leaves the action pending until the next scene reports in.
	/// </summary>
	public static void DeepLinkMoveToScene () {
		if (CurrentDLScene == null)
			return;
	//check if DL Scene is current scene
		if (CurrentDLScene.GetSceneType () == SceneTarget) {
			CurrentDLScene.CustomAction (PendingCustomAction);
			PendingCustomAction = null;
			SceneTarget = DLScene.DLSceneType.NOT_SET;
		} else {
			GoToScene (SceneTarget);
		}
	}
	
	/// <summary>
	/// Hides everything first so only this element's highlights stay visible.
	/// </summary>
	public static void ShowHighlightsForElement (DeepLinkHighlight.Element element) {
		HideAllHighlights ();
		foreach (DeepLinkHighlight dlh in Highlights ) {
			if(dlh != null && dlh.ParentedElement.Equals(element))
			dlh.Show ();
		}
	}
	
	public static void HideHighlightsForElement (DeepLinkHighlight.Element element) {
		foreach (DeepLinkHighlight dlh in Highlights ) {
			if(dlh != null && dlh.ParentedElement.Equals(element))
			dlh.Hide ();
		}
	}
	
	public static void HideAllHighlights () {
		foreach (DeepLinkHighlight dlh in Highlights) {
			if(dlh != null)
			dlh.Hide ();
		}
	}
	
	public static void TriggerCustomAction () {
		DeepLinkStart (Instruction1);
	}
	
	/// <summary>
	/// Lets the scene being left react before navigation starts.
	/// </summary>
	public static void GoToScene (DLScene.DLSceneType target) {
		CurrentDLScene.OnDLSceneChange();
		CurrentDLScene.GoTo ( target );
	}
	
	/// <summary>
	/// With no target set, this only records the scene. The target is cleared once its action ran.
	/// </summary>
	public static void SetCurrentScene (DLScene.DLSceneType current) {
		Current = current;
		if (SceneTarget == DLScene.DLSceneType.NOT_SET) 
			return;
			
		if (Current == SceneTarget) {
			SceneTarget = DLScene.DLSceneType.NOT_SET;
			CurrentDLScene.CustomAction (PendingCustomAction);
		} else {
			
			GoToScene (SceneTarget);
		}
	}
	
	/// <summary>
	/// A deep-linkable scene needs a GameObject named exactly "Deep Link Node" carrying a DLScene.
	/// Otherwise this logs an error and returns null.
	/// </summary>
	public static DLScene GetCurrentScene () {
		//find game object with custom script of DLScene
		GameObject cur = GameObject.Find ("Deep Link Node");
		if (cur == null) {
			Debug.LogError ("[DeepLinkManager] Can't find Deep Link Node in current scene.");
			return null;
		}
		
		DLScene cs = cur.GetComponent <DLScene> ();
		if (cs != null)
			return cs;
		
		Debug.LogError ("[DeepLinkManager] Can't find DLScene on Deep Link Node");
		return null;
	}
}
