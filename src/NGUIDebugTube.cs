/*
 * Shows live tube-riding scores on NGUI labels and fill sprites. Awake reads the riding score
 * config from GlobalConfigs, resets every widget through Setup, and toggles the panel position
 * once. In Update, Tab switches between two local positions, but only when tube logging is enabled
 * in AppParams. When a tubeScore is assigned, Update then refreshes the total and the time, depth
 * and claim sections. Fill amounts show progress toward each config threshold and turn green once
 * the score reports that goal as validated.
 */
using UnityEngine;

public class NGUIDebugTube : MonoBehaviour
{
	private static NGUIDebugTube mInstance;
	[Header("General")]
	public UILabel generalScoreLbl;
	[Header("Time")]
	public UILabel tubeTimeLbl;
	public UILabel timeScoreLbl;
	public UILabel timeBonusLbl;
	public UISprite timeSprite;
	
	[Header("Depth")]
	public UILabel depthLbl;
	public UILabel depthScoreLbl;
	public UISprite depthSprite;
	public UISprite d2TimeSprite;
	public UISprite d3TimeSprite;
	public UIAnchor d2Mark;
	public UIAnchor d3Mark;
	
	[Header("Claim")]
	public UILabel claimTimeLbl;
	public UILabel claimScoreLbl;
	public UISprite claimTimeSprite;
	
	private RidingScoreGlobalConfigs tubeConfigs;	
	public YRTubeScore tubeScore;
	
	[Header("Debug")]
	public Vector3 debugPosition;
	public Vector3 hidePosition;
	
	/// <summary>
	/// Full scale of the depth bar, set 20% beyond the super-deep distance so the super-deep mark
	/// sits short of the bar's end.
	/// </summary>
	private float maxDepth;
	
	public bool hidden;
	
	public static NGUIDebugTube Instance {
		get { 
			if(mInstance == null) {
				mInstance = (NGUIDebugTube)FindObjectOfType(typeof(NGUIDebugTube));
				if (mInstance == null) {
					string instanceName = typeof(NGUIDebugTube).ToString();
					GameObject instanceGO = GameObject.Find(instanceName);
					if (instanceGO == null)
						instanceGO = new GameObject(instanceName);
					mInstance = instanceGO.AddComponent<NGUIDebugTube>();
				}
			}
			return mInstance;
		}		
		
	}
	
	public void Awake()
	{
		tubeConfigs = GlobalConfigs.Instance.ridingScoreConfigs;		
		Setup ();
		
		// The single toggle places the panel at hidePosition if hidden was set in the inspector,
		// otherwise at debugPosition, and flips the flag.
		ToggleVisibility();
	}
	
	public void Setup ()
	{
		// For example, superDeepDistance 10 and deepDistance 6 give maxDepth 12, a deep mark at
		// 0.5 and a super-deep mark at about 0.833.
		maxDepth = tubeConfigs.superDeepDistance * 1.2f;
		
		d2Mark.relativeOffset.x = (tubeConfigs.deepDistance / maxDepth);
		d3Mark.relativeOffset.x = (tubeConfigs.superDeepDistance / maxDepth);
		
		generalScoreLbl.text = "0";
		
		tubeTimeLbl.text = "0";
		timeScoreLbl.text = string.Empty;
		timeBonusLbl.text = "0";
		timeSprite.fillAmount = 0.0f;
		
		depthLbl.text = "0";
		depthScoreLbl.text = "0";
		depthSprite.fillAmount = 0.0f;
		d2TimeSprite.fillAmount = 0.0f;
		d3TimeSprite.fillAmount = 0.0f;
		
		claimTimeLbl.text = "0";
		claimScoreLbl.text = "0";
		claimTimeSprite.fillAmount = 0.0f;
	}
	
	public void Update ()
	{
		// Tab is checked before the tubeScore test, so toggling works without a score. When
		// logging is off, the early return also skips this frame's refresh.
		if(Input.GetKeyDown(KeyCode.Tab)){
			if (!AppParams.Instance.logTube) {
				Debug.Log("Cant display Tube Debug : enabled AppParams.LogTube First");
				return;
			}
			ToggleVisibility();
		}
		
		if (tubeScore == null) return;
		
		generalScoreLbl.text = tubeScore.GetFinalScore().ToString();
		
		UpdateTime();
		UpdateDepth();
		UpdateClaim();
	}
	
	void UpdateTime ()
	{
		tubeTimeLbl.text = tubeScore.timeInBarrel.ToString();
		timeScoreLbl.text = tubeScore.TubeRidingPoints.ToString();
		
		// Super long is checked first, so when both are validated only the super-long bonus is
		// shown.
		if (tubeScore.superLongBarrelValidated)
		{
			timeBonusLbl.text = " + Super Long Bonus : " + tubeConfigs.bonusSuperLong.ToString();
		}
		else if (tubeScore.longBarrelValidated)
		{
			timeBonusLbl.text = " + Long Bonus : " + tubeConfigs.bonusLong.ToString();
		} 
		else 
		{
			timeBonusLbl.text = string.Empty;
		}
		
				
		// The comparison is strict: at exactly the threshold, the else branch fills the bar to 1
		// but keeps it white. For example, a time of 1.5 against a threshold of 3 fills 0.5.
		if (tubeScore.timeInBarrel > tubeConfigs.timeToValidateBarrel)
		{
			timeSprite.fillAmount = 1;
			timeSprite.color = ColorSet.Instance.YRGreen;
		}
		else 
		{ 
			timeSprite.fillAmount = Mathf.Clamp(tubeScore.timeInBarrel / tubeConfigs.timeToValidateBarrel, 0f, 1f); 
			timeSprite.color = Color.white;
		}
	}
	
	void UpdateDepth ()
	{
		depthLbl.text = tubeScore.currentDepth.ToString();
		depthScoreLbl.text = tubeScore.DepthBonusPoints.ToString();

		if (tubeScore.deepBarrelValidated)
		{
			d2TimeSprite.fillAmount = 1;
			d2TimeSprite.color = ColorSet.Instance.YRGreen;
		}
		else 
		{ 
			// Shows time spent beyond each depth level as a fraction of that level's minimum
			// length. The bar is orange for deep and red for super-deep until validated.
			d2TimeSprite.fillAmount = Mathf.Clamp(tubeScore.timeOverDeepLevel / tubeConfigs.barrelDeepMinLength, 0f, 1f); 
			d2TimeSprite.color = ColorSet.Instance.YROrange;
		}

		if (tubeScore.superDeepBarrelValidated)
		{
			d3TimeSprite.fillAmount = 1;
			d3TimeSprite.color = ColorSet.Instance.YRGreen;
		}
		else 
		{ 
			d3TimeSprite.fillAmount = Mathf.Clamp(tubeScore.timeOverSuperDeepLevel / tubeConfigs.barrelSuperDeepMinLength, 0f, 1f); 
			d3TimeSprite.color = ColorSet.Instance.YRRed;
		}
		
		depthSprite.fillAmount = Mathf.Clamp(tubeScore.currentDepth/maxDepth, 0f, 1f);
	}
	
	void UpdateClaim ()
	{
		claimTimeLbl.text = tubeScore.timeClaiming.ToString();
		claimScoreLbl.text = tubeScore.ClaimBonusPoints.ToString();
		
		if (tubeScore.claimValidated)
		{
			claimTimeSprite.fillAmount = 1;
			claimTimeSprite.color = ColorSet.Instance.YRGreen;
		}
		else 
		{ 
			// This ratio is not clamped, unlike the other bars, so the raw value goes to
			// fillAmount.
			claimTimeSprite.fillAmount = (tubeScore.timeClaiming / tubeConfigs.timeToValidateClaim); 
			claimTimeSprite.color = Color.white;
		}
	}
	
	/// <summary>
	/// When hidden is true the panel moves to hidePosition and the flag clears. Otherwise it moves
	/// to debugPosition and the flag is set.
	/// </summary>
	void ToggleVisibility()
	{
		if (hidden)
		{
			transform.localPosition = hidePosition;
			hidden = false;
		}
		else
		{
			transform.localPosition = debugPosition;
			hidden = true;
		}
	}
	
}
