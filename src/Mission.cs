using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mission of a spot: the wave it is played on, the scores for one to three stars, its challenges (five
/// at most, as a SpotResult holds five) and the tip a rider gives for it.
/// </summary>
public class Mission : MonoBehaviour
{
	#region Members
	public string m_WaveID = string.Empty;

	public int ScoreForStar1;
	public int ScoreForStar2;
	public int ScoreForStar3;

	public List<Challenge> m_Challenges = new List<Challenge>();

	// The rider giving the tip, and the localization key of its text; no key means no tip.
	public string TipRiderID = string.Empty;
	public string TipLocalizationKey = string.Empty;
	#endregion

	#region Properties
	public int ChallengesCount
	{
		get { return m_Challenges.Count; }
	}
	#endregion

	#region Methods
	public int StarsEarned(int score)
	{
		if (score >= ScoreForStar3)
		{
			return 3;
		}
		if (score >= ScoreForStar2)
		{
			return 2;
		}
		if (score >= ScoreForStar1)
		{
			return 1;
		}
		return 0;
	}

	// The mission is passed from the first star on.
	public bool IsReached(int score)
	{
		return score >= ScoreForStar1;
	}

	public bool HasTip()
	{
		return !string.IsNullOrEmpty(TipLocalizationKey);
	}

	/// <summary>
	/// Drops the rows left empty (no row or no type), so each row left is one challenge of the run.
	/// </summary>
	public void RefreshChallenges()
	{
		m_Challenges.RemoveAll(challenge => challenge == null || challenge.challengeType == YRChallengeType.NONE);
	}

	/// <summary>
	/// Swrve can change the wave, the star scores and the tip; an attribute it lacks keeps its value.
	/// </summary>
	public void OverrideBySwrveResource(Swrve.ResourceManager.SwrveResource resource)
	{
		m_WaveID = resource.GetAttribute<string>("waveID", m_WaveID);
		ScoreForStar1 = resource.GetAttribute<int>("ScoreForStar1", ScoreForStar1);
		ScoreForStar2 = resource.GetAttribute<int>("ScoreForStar2", ScoreForStar2);
		ScoreForStar3 = resource.GetAttribute<int>("ScoreForStar3", ScoreForStar3);
		TipRiderID = resource.GetAttribute<string>("RiderID", TipRiderID);
		TipLocalizationKey = resource.GetAttribute<string>("TipLocalizationKey", TipLocalizationKey);
	}

	#region serialize methods
	/// <summary>
	/// The wave and rider keys are those a competition spot also reads ("waveID", "RiderID"); enums are
	/// stored by name.
	/// </summary>
	public JSONObject ToJson()
	{
		JSONObject jsonMission = new JSONObject();
		jsonMission.AddField("waveID", m_WaveID);
		jsonMission.AddField("ScoreForStar1", ScoreForStar1);
		jsonMission.AddField("ScoreForStar2", ScoreForStar2);
		jsonMission.AddField("ScoreForStar3", ScoreForStar3);
		jsonMission.AddField("RiderID", TipRiderID);
		jsonMission.AddField("TipLocalizationKey", TipLocalizationKey);

		JSONObject jsonChallengeList = new JSONObject(JSONObject.Type.ARRAY);
		foreach (Challenge challenge in m_Challenges)
		{
			JSONObject jsonChallenge = new JSONObject();
			jsonChallenge.AddField("challengeType", challenge.challengeType.ToString());
			jsonChallenge.AddField("initialValue", challenge.initialValue);
			jsonChallenge.AddField("thresholdValue", challenge.thresholdValue);
			jsonChallenge.AddField("trickName", challenge.trickName.ToString());
			jsonChallenge.AddField("exitStepName", challenge.exitStepName);
			jsonChallengeList.Add(jsonChallenge);
		}
		jsonMission.AddField("Challenges", jsonChallengeList);
		return jsonMission;
	}

	/// <summary>
	/// A key that is missing keeps its value, and so do the challenges when there is no "Challenges" list.
	/// </summary>
	public void InitFromJson(JSONObject missionJson)
	{
		missionJson.GetField(ref m_WaveID, "waveID");
		missionJson.GetField(ref ScoreForStar1, "ScoreForStar1");
		missionJson.GetField(ref ScoreForStar2, "ScoreForStar2");
		missionJson.GetField(ref ScoreForStar3, "ScoreForStar3");
		missionJson.GetField(ref TipRiderID, "RiderID");
		missionJson.GetField(ref TipLocalizationKey, "TipLocalizationKey");

		JSONObject challengeList = missionJson.GetField("Challenges");
		if (challengeList == null || challengeList.list == null)
		{
			return;
		}
		m_Challenges = new List<Challenge>();
		foreach (JSONObject jsonChallenge in challengeList.list)
		{
			Challenge challenge = new Challenge();
			string type = string.Empty;
			string trick = string.Empty;
			jsonChallenge.GetField(ref type, "challengeType");
			jsonChallenge.GetField(ref challenge.initialValue, "initialValue");
			jsonChallenge.GetField(ref challenge.thresholdValue, "thresholdValue");
			jsonChallenge.GetField(ref trick, "trickName");
			jsonChallenge.GetField(ref challenge.exitStepName, "exitStepName");
			challenge.challengeType = (YRChallengeType)System.Enum.Parse(typeof(YRChallengeType), type);
			// A challenge with no trick has no trickName key, and keeps NONE.
			if (trick != string.Empty)
			{
				challenge.trickName = (YRTrickName)System.Enum.Parse(typeof(YRTrickName), trick);
			}
			m_Challenges.Add(challenge);
		}
	}
	#endregion

	#endregion
}
