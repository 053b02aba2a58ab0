/*
 * Opens and closes the leaderboard and forwards drag and press events to it, only while IsActive.
 * During a tutorial the tutorial manager decides; otherwise the button is active only when the
 * current screen is the leaderboard's UnderScreen.
 */
using UnityEngine;

// a cause du drag & drop ou du press
public class SB_ToggleLeaderboard : SimpleButton {

    protected override void Action()
    {
        if (IsActive()){
			UIScreenLeaderboard.Instance.ToggleLeaderboard();
		}
    }

    public override bool IsActive()
    {
		if(TutorialManager.InTutorial()){
			return TutorialManager.IsSimpleButtonActive(this);
		}else{
			if(Singleton<UIController>.Instance.GetCurrentScreen() == UIScreenLeaderboard.Instance.UnderScreen){
				return true;
			}else{
				return false;
			}
		}
    }

	public void OnDrag(Vector2 delta){
		if(IsActive()){
			UIScreenLeaderboard.Instance.DelegateOnDrag(delta);
		}
	}

	public void OnPress(bool isDown){
		if(IsActive()){
			UIScreenLeaderboard.Instance.DelegateOnPress(isDown);
		}
	}
}
