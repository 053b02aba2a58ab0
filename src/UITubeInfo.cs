/*
 * Heads-up panel for a barrel ride that shows progress towards the length, depth and claim
 * bonuses, then the points earned or a failure message. Assigning tubeScore shows the panel and
 * enters the INSIDE state. In that state Update refreshes the fill bars and labels from the score
 * on each frame, measured against thresholds from the global riding-score configs.
 * DisplaySuccessScoreAndHide or DisplayFailScoreAndHide switch Update to drawing the result and
 * schedule a hide, and Setup resets every bar and label to its idle state.
 */
using UnityEngine;

public class UITubeInfo : MonoBehaviour
{
	private static UITubeInfo mInstance;

	public GameObject tubeinfo;
	
	RidingScoreGlobalConfigs tubeConfigs;

	YRTubeScore _tubeScore;

	[Header("State")]
	public UITubeInfoState tubeInfoState;

	[Header("Length")]
	public UISprite longSprite;
	public UISprite superLongSprite;
	public UILabel timeBonusLbl;

	[Header("Depth")]
	public UISprite deepSprite;
	public UISprite superDeepSprite;
	public UILabel depthBonusLbl;
	
	[Header("Claim")]
	public UISprite claimSprite;
	public UILabel claimBonusLbl;

	[Header("Score")]
	public UILabel ScoreLbl;

	[Header("visual")]
	public bool hidden;
	private bool tubeOver;

	/// <summary>
	/// Lazy singleton: returns the cached instance, otherwise any loaded UITubeInfo, otherwise a
	/// new one added to an object named after the type, creating that object if none exists.
	/// </summary>
	public static UITubeInfo Instance {
		get {
			if (mInstance == null) {
				mInstance = (UITubeInfo)FindObjectOfType (typeof(UITubeInfo));
				if (mInstance == null) {
					string goName = typeof(UITubeInfo).ToString ();
					GameObject go = GameObject.Find (goName);
					if (go == null) {
						go = new GameObject ();
						go.name = goName;
					}
		
					mInstance = go.AddComponent<UITubeInfo> ();
				}
			}
			return mInstance;
		}
	}

	public void Awake ()
	{
		// The thresholds for every bar are read once here, so the configs must exist before this
		// Awake runs.
		tubeConfigs = GlobalConfigs.Instance.ridingScoreConfigs;

		Setup ();
		tubeOver = false;
	}

	public void Setup ()
	{
		tubeInfoState = UITubeInfoState.UNDEFINED;

		longSprite.fillAmount = 0f;
		superLongSprite.fillAmount = 0f;
		timeBonusLbl.text = "Duration";

		deepSprite.fillAmount = 0f;
		superDeepSprite.fillAmount = 0f;
		depthBonusLbl.text = "Depth";

		claimSprite.fillAmount = 0f;
		claimBonusLbl.text = "Claim";

		ScoreLbl.text = string.Empty;

		// When the panel is set to start hidden, the reset also deactivates it.
		if (hidden)
		{
			Hide ();
		}
	}

	public YRTubeScore tubeScore {
		get { return _tubeScore; }
		set { 
			_tubeScore = value;
			// Setting a score always shows the panel and restarts the live display, even over a
			// finished tube whose hide is still pending.
			Show ();
		}
	}

	private void Show ()
	{
		hidden = false;
		tubeinfo.SetActive (true);

		// Clearing tubeOver here makes any hide scheduled for the previous tube do nothing.
		tubeOver = false;
		tubeInfoState = UITubeInfoState.INSIDE;

		timeBonusLbl.color = Color.white;
		depthBonusLbl.color = Color.white;
		claimBonusLbl.color = Color.white;
		ScoreLbl.color = Color.white;
	}

	public void Update ()
	{
		
		// A missing score forces UNDEFINED on every frame; a finished tube shows its result until it hides.
		if (tubeScore == null) {
			tubeInfoState = UITubeInfoState.UNDEFINED;
			return;
		}

		switch (tubeInfoState) {
		case UITubeInfoState.UNDEFINED:
			break; 

		case UITubeInfoState.INSIDE:
			UpdateInside ();
			break;

		case UITubeInfoState.SUCCESS:
			UpdateSuccess ();
			break;

		case UITubeInfoState.FAIL:
			UpdateFail ();
			break;
		}
	}

	private void UpdateInside ()
	{
		UpdateLength ();
		UpdateDepth ();
		UpdateClaim ();

		ScoreLbl.text = string.Empty;
	}

	private void UpdateSuccess ()
	{
		DisplaySuccess ();
	}

	private void UpdateFail ()
	{
		DisplayFail ();
	}

	private void UpdateLength ()
	{
		timeBonusLbl.text = tubeScore.timeInBarrel.ToString ("0.00") + " sec";
		// The checks run long first, then super-long, so once both are passed the label ends red.
		// For example, with limits of 2 and 4 s and 3 s in the barrel, the long bar is full and
		// orange, the super-long bar sits at 0.75, and the text reads "3.00 sec".
		if (tubeScore.timeInBarrel > tubeConfigs.barrelLongMinDuration) {
			longSprite.fillAmount = 1f;
			timeBonusLbl.color = ColorSet.Instance.YROrange;
		} else {
			longSprite.fillAmount = Mathf.Clamp (tubeScore.timeInBarrel / tubeConfigs.barrelLongMinDuration, 0f, 1f);
		}
		if (tubeScore.timeInBarrel > tubeConfigs.barrelSuperLongMinDuration) {
			superLongSprite.fillAmount = 1f;
			timeBonusLbl.color = ColorSet.Instance.YRRed;
		} else {
			superLongSprite.fillAmount = Mathf.Clamp (tubeScore.timeInBarrel / tubeConfigs.barrelSuperLongMinDuration, 0f, 1f);
		}
	}

	private void UpdateDepth ()
	{
		if (tubeScore.deepBarrelValidated) {
			deepSprite.fillAmount = 1f;
			depthBonusLbl.color = ColorSet.Instance.YROrange;
		} else {
			deepSprite.fillAmount = Mathf.Clamp (tubeScore.timeOverDeepLevel / tubeConfigs.barrelDeepMinLength, 0f, 1f);
		}
		if (tubeScore.superDeepBarrelValidated) {
			superDeepSprite.fillAmount = 1f;
			depthBonusLbl.color = ColorSet.Instance.YRRed;
		} else {
			superDeepSprite.fillAmount = Mathf.Clamp (tubeScore.timeOverSuperDeepLevel / tubeConfigs.barrelSuperDeepMinLength, 0f, 1f);
		}

		// The label names the deepest level reached at all, even before that level's bonus is
		// validated.
		if (tubeScore.timeOverSuperDeepLevel > 0f) {
			depthBonusLbl.text = "Super Deep";
		} else if (tubeScore.timeOverDeepLevel > 0f) {
			depthBonusLbl.text = "Deep";
		} else {
			depthBonusLbl.text = " - ";
		}
	}

	private void UpdateClaim ()
	{
		if (tubeScore.claimValidated) {
			claimSprite.fillAmount = 1f;
			claimBonusLbl.color = ColorSet.Instance.YROrange;
		} else {
			// The fill is the share of claiming time done; for example, 0.5 s of a 1 s requirement
			// gives 0.5.
			claimSprite.fillAmount = tubeScore.timeClaiming / tubeConfigs.timeToValidateClaim;
		}

		if (tubeScore.timeClaiming > 0f) {
			claimBonusLbl.text = "Claim";
		} else {
			claimBonusLbl.text = " - ";
		}
	}

	private void DisplaySuccess ()
	{
		string deepBonus = string.Empty;
		// With 12.7 riding points and a time bonus of 5, the label reads "12 +5"; with no bonus it
		// reads just "12".
		if (tubeScore.TimeBonusPoints > 0f) {
			deepBonus = " +" + tubeScore.TimeBonusPoints;
		}

		timeBonusLbl.text = Mathf.FloorToInt (tubeScore.TubeRidingPoints) + deepBonus;
		depthBonusLbl.text = tubeScore.DepthBonusPoints.ToString ();
		claimBonusLbl.text = tubeScore.ClaimBonusPoints.ToString ();

		ScoreLbl.text = Mathf.FloorToInt (tubeScore.GetFinalScore ()).ToString ();
		ScoreLbl.color = Color.white;
	}

	private void DisplayFail ()
	{
		longSprite.fillAmount = 0f;
		superLongSprite.fillAmount = 0f;
		timeBonusLbl.text = "0";
		timeBonusLbl.color = Color.white;

		deepSprite.fillAmount = 0f;
		superDeepSprite.fillAmount = 0f;
		depthBonusLbl.text = "0";
		depthBonusLbl.color = Color.white;

		claimSprite.fillAmount = 0f;
		claimBonusLbl.text = "0";
		claimBonusLbl.color = Color.white;

		ScoreLbl.text = "Too Deep!";
		ScoreLbl.color = Color.white;
	}

	public void DisplaySuccessScoreAndHide (float time)
	{
		tubeInfoState = UITubeInfoState.SUCCESS;
		tubeOver = true;
		// The hide after the given number of seconds is skipped if a new score has been assigned
		// in the meantime.
		Invoke ("HideImmediatlyIfTubeOver", time);
	}

	public void DisplayFailScoreAndHide (float time)
	{
		tubeInfoState = UITubeInfoState.FAIL;
		tubeOver = true;
		Invoke ("HideImmediatlyIfTubeOver", time);
	}

	public void HideImmediatly ()
	{
		Debug.Log ("TubeInfo - Hide immediatly");
		// Setup also returns the state to UNDEFINED, so Update stops redrawing the last result.
		Setup ();
		Hide ();
	}

	public void HideImmediatlyIfTubeOver ()
	{
		if (tubeOver) {
			Debug.Log ("TubeInfo - Tube over ! Hide immediatly");
			Setup ();
			Hide ();
		}
	}

	public void Hide ()
	{
		Debug.Log ("TubeInfo - Hide");
		hidden = true;
		tubeinfo.SetActive (false);
	}
}
