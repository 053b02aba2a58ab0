using UnityEngine;

/// <summary>
/// Button that starts a login through GameManager.DoLogin with true.
/// </summary>
public class SB_FacebookLogin : SimpleButton {

	protected override void Action()
	{			
        GameManager.Instance.DoLogin(true);
	}
}
