using UnityEngine;

/// <summary>
/// One on-screen button that sends a message on press and another on release, and can be greyed out
/// and made untouchable.
/// </summary>
public class YRVisualInputButton : MonoBehaviour {
	private Transform			myTransform;
	private GameObject			myGameObject;
	public UISprite				iconSprite;
	public UISprite				backgroundSprite;
	public UIButton				button;
	private BoxCollider			collider;
	public UILabel label				{get; set;}
	public UIAnchor anchor				{get; set;}
	public Transform offset				{get; set;}
	public UIButtonMessage pushMessage	{get; set;}
	public UIButtonMessage releaseMessage {get; set;}
	
	public void Awake(){
		myGameObject    = gameObject;
		myTransform		= transform;
		label 			= GetComponentInChildren<UILabel>();
		anchor 			= GetComponentInChildren<UIAnchor>();
		offset 			= myTransform.FindChild( "Offset" );
		collider		= GetComponentInChildren<BoxCollider>();
		button			= GetComponentInChildren<UIButton>();


		// The first UIButtonMessage found becomes the press message and the second the release
		// message. With only one, releaseMessage stays null.
		try{
			UIButtonMessage[] uiMessages = new UIButtonMessage[2];
			uiMessages = GetComponentsInChildren<UIButtonMessage>();

			pushMessage = uiMessages[0];
			pushMessage.trigger = UIButtonMessage.Trigger.OnPress;
			
			if(uiMessages.Length > 1){
				releaseMessage = uiMessages[1];
				releaseMessage.trigger = UIButtonMessage.Trigger.OnRelease;
			}
		}catch{ Debug.LogWarning( "Problem finding uiMessages" ); }
	}
	
	public void SetOffset(Vector2 newOffset){
		if ( offset == null ){
			Debug.Log( "Pas d'Offset pour " + myGameObject.name );
			return;
		}
		offset.localPosition = newOffset;
	}
	
	/// <summary>
	/// The press message must exist here; the release setup is skipped when there is no release message.
	/// </summary>
	public void SetParameters(GameObject functionReceiver, string pushAction, string releaseAction){
		ConfigPressMessage(functionReceiver,	pushAction);
		ConfigReleaseMessage(functionReceiver,	releaseAction);		
	}

	private void ConfigPressMessage(GameObject target, string action){
		pushMessage.target 			= target;
		pushMessage.functionName	= action;
	}

	private void ConfigReleaseMessage(GameObject target, string action){
		if ( releaseMessage == null ){
			return;
		}
		releaseMessage.target 		= target;
		releaseMessage.functionName = action;
	}
	
	/// <summary>
	/// Enable, SetParameters and Disable assume the press message and the collider were found in
	/// Awake; the release message may be missing.
	/// </summary>
	public void Enable(){
		if ( iconSprite != null ){
			iconSprite.color 		= Color.white;
		}
		if ( backgroundSprite != null ){
			backgroundSprite.color 	= Color.white;
			// The button's default color is set too, so hover or press does not restore the old
			// tint.
			if ( button != null ){
				button.defaultColor = Color.white;
			}			
		}
		pushMessage.enabled 	= true;
		if ( releaseMessage != null ){
			releaseMessage.enabled 	= true;
		}
		collider.enabled 		= true;
	}
	
	public void Disable(){
		// Half grey at half alpha marks the disabled state; turning off the collider also stops
		// touches from reaching the button.
		Color colorDisable = new Color( 0.5f, 0.5f, 0.5f, 0.5f );
		if ( iconSprite != null ){
			iconSprite.color 		= colorDisable;
		}
		if ( backgroundSprite != null ){
			backgroundSprite.color 	= colorDisable;
			if ( button != null ){
				button.defaultColor = colorDisable;
			}			
		}		
		pushMessage.enabled 	= false;
		if ( releaseMessage != null ){
			releaseMessage.enabled 	= false;
		}
		collider.enabled 		= false;
	}
}
