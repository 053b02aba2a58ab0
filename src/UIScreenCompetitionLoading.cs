/*
 * Shows the score the human still needs, using the best and total scores cached on
 * UIScreenCompetitionHeat.Instance by its last FillResult; it is recomputed on Start and on every
 * enable.
 */
using UnityEngine;

public class UIScreenCompetitionLoading : UIScreen
{
	private UILabel				Score_Target;
	private GameObject			ScoreToReach;
	private GameObject			LowScore;
	private GameObject			HighScore;

	void Awake()
	{
		Score_Target = transform.Find("TARGET/SCORE NEEDED/Label - Score Target").GetComponent<UILabel>();
		ScoreToReach = transform.Find("TARGET/SCORE NEEDED").gameObject;
		LowScore = transform.Find("TARGET/LOW SCORE").gameObject;
		HighScore = transform.Find("TARGET/HIGH SCORE").gameObject;
	}

	void Start()
	{
		FillTargetDisplay();
	}

	void OnEnable()
	{
		FillTargetDisplay();
	}

	private void FillTargetDisplay()
	{
		// This matches the heat screen's target formula, but here a target of exactly 0 shows as
		// "0.00" rather than LowScore, and the value is formatted without Math.Round.
		float score = Mathf.Clamp(UIScreenCompetitionHeat.Instance.Player2_Best1, 0f, 10f) + Mathf.Clamp(UIScreenCompetitionHeat.Instance.Player2_Best2, 0f, 10f) - Mathf.Clamp(UIScreenCompetitionHeat.Instance.Player1_Best1, 0f, 10f);

		LowScore.SetActive(false);
		ScoreToReach.SetActive(false);
		HighScore.SetActive(false);

		if ((score > 10) || (score < 0))
		{
			LowScore.SetActive(true);
		}
		// This case shouldn't happen anymore since this screen is now shown after result screen.
		else if (UIScreenCompetitionHeat.Instance.Player1_Score > UIScreenCompetitionHeat.Instance.Player2_Score)
		{
			HighScore.SetActive(true);
		}
		else
		{
			Score_Target.text = score.ToString("0.00");
			Score_Target.MarkAsChanged();
			ScoreToReach.SetActive(true);
		}
	}
}
