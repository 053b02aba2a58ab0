/*
 * Shows an offline popup when there is no connection. Otherwise it opens the buy screen, and skips
 * that if no UI controller instance exists.
 */
using UnityEngine;
using System;

public class SB_ShowBuyYRD : OnlineButton {

    protected override void Action()
    {
        if(!ConnexionState.IsOnlineNow()){
			UIScreenPopup.ShowPopupInformation("common_popup_offline_title","common_popup_offline_content","common_main_btn_ok");
		}else{
			if (Singleton<UIController>.Instance != null){
            	Singleton<UIController>.Instance.ShowBuyYRD();
        	}
        }
    }
}
