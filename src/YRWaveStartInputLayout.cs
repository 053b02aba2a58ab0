/*
 * Shows or hides two groups of start buttons according to the side a wave starts from. Each group
 * is a top and a bottom button on one side. The three-argument Show stores the invert and ignore
 * flags, which later Show(int) calls reuse; both stay false until it runs. Awake caches each
 * group's UIButton before running the base Awake. The show paths call OnHover(false) on the
 * buttons they reveal so they do not reappear highlighted.
 */
using UnityEngine;

public class YRWaveStartInputLayout : YRInputlayout{
	public GameObject 	startLeft;
	public GameObject 	startRight;
	public GameObject   startBottomLeft;
	public GameObject   startBottomRight;
	
	public UIButton 	startLeft_btn;
	public UIButton 	startRight_btn;
	public UIButton  	startBotLeft_btn;
	public UIButton  	startBotRight_btn;
	
	private bool		invert;
	private bool		ignoreWaveSide;
	
	
	public void Awake(){
		startLeft_btn   	= startLeft.GetComponentInChildren<UIButton>();
		startRight_btn 		= startRight.GetComponentInChildren<UIButton>();
		startBotLeft_btn   	= startBottomLeft.GetComponentInChildren<UIButton>();
		startBotRight_btn  	= startBottomRight.GetComponentInChildren<UIButton>();
		base.Awake();
	}
	
	public void Show(bool invert, bool ignoreWaveSide, int waveSide){
		this.invert			= invert;
		this.ignoreWaveSide	= ignoreWaveSide;
		Show(waveSide);
	}

	public void Show(int waveSide){
 		// Ignoring the side shows both groups. Otherwise invert swaps the sides: Right with invert
 		// shows only the left group. Any value other than Left or Right shows both.
 		if(ignoreWaveSide){
			ShowLeftGroup();
			ShowRightGroup();
		}else if( (waveSide== (int)WaveSide.Left && !invert) || (invert && waveSide==(int)WaveSide.Right) ){
			ShowLeftGroup();
			HideRightGroup();
		}else if( (waveSide== (int)WaveSide.Right && !invert) || (invert && waveSide==(int)WaveSide.Left) ){
			HideLeftGroup();
			ShowRightGroup();
		}else{
			ShowLeftGroup();
			ShowRightGroup();
		}
	}
	
	public void HideBottom(){
		if ( startBottomLeft == null || startBottomRight == null ){
			Debug.LogWarning( "[YRSummerStartLayout] - Missing public references for start bottom btns" );
			return;
		}
		
		startBottomLeft.SetActive(false);
		startBottomRight.SetActive(false);
	}
	
	public void ShowBottom(){
		if ( startBottomLeft == null || startBottomRight == null ){
			Debug.LogWarning( "[YRSummerStartLayout] - Missing public references for start bottom btns" );
			return;
		}
		
		startBottomLeft.SetActive(true);
		startBottomRight.SetActive(true);
		
		//HACK - sinon c'est over rollé
		startLeft_btn.OnHover(false);
		startBotLeft_btn.OnHover(false);
	}


	public void ShowLeftGroup(){
		startLeft.SetActive(true);
		startBottomLeft.SetActive(true);
		//HACK - sinon c'est over rollé
		startLeft_btn.OnHover(false);
		startBotLeft_btn.OnHover(false);
	}
	
	public void HideLeftGroup(){
		startLeft.SetActive(false);
		startBottomLeft.SetActive(false);
	}
	
	public void ShowRightGroup(){
		startRight.SetActive(true);
		startBottomRight.SetActive(true);
		
		//HACK - sinon c'est over rollé
		startRight_btn.OnHover(false);
		startBotRight_btn.OnHover(false);
	}
	
	public void HideRightGroup(){
		startRight.SetActive(false);
		startBottomRight.SetActive(false);
	}
	
	/// <summary>
	/// Makes all four buttons visible and clears their hover state, whatever flags are stored.
	/// </summary>
	public void Resetlayout(){
		startLeft.SetActive(true);
		startBottomLeft.SetActive(true);
		startRight.SetActive(true);
		startBottomRight.SetActive(true);
		
		startLeft_btn.OnHover(false);
		startRight_btn.OnHover(false);
		startBotLeft_btn.OnHover(false);
		startBotRight_btn.OnHover(false);		
	}	
}
