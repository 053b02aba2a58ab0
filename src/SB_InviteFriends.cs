/*
 * Opens the Facebook friend invite when logged in, and otherwise shows an information popup saying
 * that a connection is required.
 */
using UnityEngine;

public class SB_InviteFriends : OnlineButton {

	protected override void Action()
	{
		if(FB.IsLoggedIn){
			FacebookFeaturesManager.Instance.InviteFriendsToPlay();
		}else{
			UIScreenPopup.ShowPopupInformation("Connexion Required","You must be connected to internet to use this feature","OK");
		}
	}
}
