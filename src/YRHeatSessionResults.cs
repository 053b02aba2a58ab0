/*
 * Holds one player's results in one heat: up to ten session scores, kept both raw and rescaled to
 * 0 to 10 against maxScore. The heat score is the sum of the two best base-10 scores. These are
 * tracked by index in heatScoreIds, which ProcessScore refreshes after every recorded session.
 * Each new score fills the slot at nextSession, which then advances, and reaching ten sessions
 * marks the result completed. Scores can also be bulk-loaded, overwritten at the lowest slot or
 * padded with zeros, and are saved to XML as base-10 values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using UnityEngine;

public class YRHeatSessionResults : IXmlSerializable {

    public YRHeatSessionResults(int competition, int heat, int player, float maxScore) {
        heatId = heat;
        playerId = player;
		this.maxScore = maxScore;
        InitSessionResults();
    }

    public int playerId { get; protected set; }

    private int heatId;

    public float maxScore { get; set; }

    /// <summary>
    /// scores holds raw values, pre-filled with ten -1 entries meaning not yet played; base10scores
    /// starts empty and grows by one entry per session.
    /// </summary>
    public List<float> scores;
    public List<float> base10scores;

    public float heatScore;
    public List<int> heatScoreIds;

    /// <summary>
    /// Both the index of the next session to fill and the number of sessions played.
    /// </summary>
    public int nextSession;
    public bool completed { get; protected set; }

    protected void InitSessionResults() {
		scores = new List<float>(10);
        base10scores = new List<float>(10);
        for(int i = 0; i < 10; i++) {
			scores.Add(-1f);
		}

        heatScore = 0;
        heatScoreIds = new List<int>(2);

        nextSession = 0;
        completed = false;
    }

    public int SetScore(float score) {
        Debug.Log("Recieve score for Player : " + playerId + " : " + score);
        // Example with maxScore 2000: 1500 is stored raw at slot nextSession and as 7.5 in
        // base10scores, then nextSession advances and the heat score is recomputed.
        SetSessionScore(nextSession, score);
        SetSessionBase10Score(nextSession, GetBase10ScoreFromScore(score));
        NextSession();
        return nextSession;
    }

    public int OverwriteLowestScore(float score)
    {
        Debug.Log("Overwrite score for Player : " + playerId + " : " + score);
        int replacedIndex = ReplaceLowestSessionScore(score);
        if (replacedIndex == -1)
        {
            Debug.LogError("Error rewriting score");
            return -1;
        }
        // Only the replaced slot is rescaled, then the best-two heat score is recomputed.
        OverwriteSessionBase10Score(replacedIndex, GetBase10ScoreFromScore(score));
        heatScoreIds.Clear();
        ProcessScore();
        // nextSession is left unchanged, so an overwrite neither adds a session nor changes
        // completion.
        return nextSession;
    }

    public int SetBase10Score(int numSession, float base10score) {
		if(numSession != nextSession) {
			Debug.LogWarning("Num session ne correspond pas a la prochaine session");
		}
		
		// The warning does not stop the write; the raw value is rebuilt from the base-10 one, for
		// example 7.5 with maxScore 2000 gives 1500.
		SetSessionScore(numSession, GetScoreFromBase10Score(base10score));
		SetSessionBase10Score(nextSession, base10score);
		NextSession();
		return nextSession;
	}

    public int ReplaceLowestSessionScore(float overwriteScore) {
        // scores can be empty only after a bulk load of no scores, since initialisation fills ten
        // slots.
        if(scores.Count == 0)
        {
            Debug.LogError("No score to replace yet !");
            return -1;
        }

        int minScoreIndex;
        float minScore = scores[0];
        minScoreIndex = 0;
        // Skips -1 entries; with <= ties go to the later slot, so [5, 3, 3, -1, ...] replaces slot
        // 2.
        for (int i = 0; i < scores.Count; i++)
        {
            if (scores[i] <= minScore && scores[i] != -1)
            {
                minScore = scores[i];
                minScoreIndex = i;
            }
        }
        scores[minScoreIndex] = overwriteScore;
        return minScoreIndex;
    }

    public void SetSessionScore(int numSession, float score) {
		if(scores.Count <= nextSession) {
			scores.Add(score);
		}
		else {
			scores[numSession] = score;
		}
	}

	public void SetSessionBase10Score(int numSession, float base10score) {
        Debug.Log("Add b10Score : " + base10score);
        // When numSession equals nextSession the first block appends and the second writes the
        // same value into that new slot, so one entry is added per call.
        if (base10scores.Count <= nextSession)
        {
            base10scores.Add(base10score);
        }
        else
        {
            base10scores[nextSession] = base10score;
        }

        if (base10scores.Count <= nextSession) {
			base10scores.Add(base10score);
		}
		else {
			base10scores[numSession] = base10score;
		}
        Debug.Log("Call Complete check");
    }

    public void OverwriteSessionBase10Score(int numSession, float base10score)
    {
        Debug.Log("Add b10Score : " + base10score);
        if (base10scores.Count > numSession)
        {
            base10scores[numSession] = base10score;
        }
        else
        {
            Debug.LogError("Error replacing Base10 Score");
        }
        Debug.Log("Call Complete check");
    }

	/// <summary>
	/// Stores the caller's list itself as scores, so later changes to that list show here; base-10
	/// values and the session count are rebuilt one entry at a time.
	/// </summary>
	public int SetMultipleScores(List<float> newScores) {
        scores.Clear();
        heatScoreIds.Clear();
		base10scores.Clear();
		nextSession = 0;

		scores = newScores;
		foreach(float s in newScores) {
			base10scores.Add(GetBase10ScoreFromScore(s));
			NextSession();
		}
		return nextSession;
	}

	/// <summary>
	/// Used on load: raw scores are recomputed from maxScore, and ten entries leave nextSession at
	/// 10 and the result completed.
	/// </summary>
	public int SetMultipleBase10Scores(List<float> newBase10Scores) {
		scores.Clear();
		heatScoreIds.Clear();
		base10scores.Clear();
		nextSession = 0;

		foreach(float s in newBase10Scores) {
			scores.Add(GetScoreFromBase10Score(s));
			base10scores.Add(s);
			NextSession();
		}
		return nextSession;
	}

    public void FinishSession() {
        int retry = 0;
        // Pads with zero scores until ten sessions exist, so from nextSession 7 it adds three
        // zeros; the loop stops after 100 calls at most.
        while(!completed && retry < 100) {
            SetScore(0);
            retry++;
        }
    }

    protected void NextSession()
    {
        // The count must advance before CheckComplete, which compares it with 10.
        nextSession++;
        ProcessScore();
        CheckComplete();
    }

    public void ProcessScore()
    {
        if (base10scores == null || base10scores.Count == 0)
		{
            return;
        }

        // heatScoreIds persists between calls, and indices already in it are skipped. The first
        // two are sorted best first, and each later score displaces the best or second best.
        // Example: [6, 8, 7] gives ids [1, 2] and a heat score of 15.
        for (int i = 0; i < base10scores.Count; i++)
        {
            if (heatScoreIds.Contains(i))
            {
                continue;
            }
            if (heatScoreIds.Count < 2)
            {
                heatScoreIds.Add(i);
                SortHeatScoresIds();
            }
            else
            {
                float b10Score = base10scores[i];
                if (b10Score > base10scores[heatScoreIds[0]])
                {
                    heatScoreIds[1] = heatScoreIds[0];
                    heatScoreIds[0] = i;
                }
                else if (b10Score > base10scores[heatScoreIds[1]])
                {
                    heatScoreIds[1] = i;
                }
            }
        }


        // With one session only one id exists, so that score alone is the heat score.
        if (base10scores.Count < 2)
        {
            heatScore = base10scores[heatScoreIds[0]];
        }
        else
        {
            heatScore = base10scores[heatScoreIds[0]] + base10scores[heatScoreIds[1]];
        }
    }

    /// <summary>
    /// Sums the best two of only the first nbWaves base-10 scores and leaves heatScore and
    /// heatScoreIds untouched; nbWaves must not exceed the recorded count. Example: [3, 9, 5, 8]
    /// gives 14 for 3 waves and 17 for 4.
    /// </summary>
    public float ProcessScoreForXWaves(int nbWaves)
    {
        if (nbWaves == 0)
        {
            return 0;

        }
        if (nbWaves == 1)
        {
            return base10scores[0];
        }
        float best = Mathf.Max(base10scores[0], base10scores[1]);
        float secondBest = Mathf.Min(base10scores[0], base10scores[1]);

        for (int i = 2; i < nbWaves; i++)
        {
            if (base10scores[i] > secondBest)
            {
                if (base10scores[i] > best)
                {
                    secondBest = best;
                    best = base10scores[i];
                }
                else
                {
                    secondBest = base10scores[i];
                }
            }
        }

        return best + secondBest;
        
    }

    protected void SortHeatScoresIds()
    {
        // The sort is ascending by base-10 value, so Reverse puts the best first.
        heatScoreIds.Sort((id1, id2) => base10scores[id1].CompareTo(base10scores[id2]));
        heatScoreIds.Reverse();
    }

    private float GetBase10ScoreFromScore(float score)
    {
        // Clamped to 0..10: with maxScore 2000, 2600 maps to 13 and is stored as 10.
        return Mathf.Clamp(score / maxScore * 10.0f, 0.0f, 10.0f);
    }

    private float GetScoreFromBase10Score(float base10Score)
    {
        return (base10Score / 10.0f) * maxScore;
    }

    private void CheckComplete() {
        if (nextSession >= 10) {
            completed = true;
        }
        else {
            completed = false;
        }
    }

	#region XML
    public XmlSchema GetSchema() { return null; }

    public void ReadXml(XmlReader reader)
    {
		reader.ReadStartElement();
        playerId = int.Parse(reader.ReadElementString("playerId"));
        List<float> loaded = new List<float>();
        while (reader.IsStartElement("Score"))
        {
            reader.ReadStartElement("Score");
            // The session number is skipped; each score takes its slot from its order in the file.
            reader.ReadElementString("session");
            loaded.Add(float.Parse(reader.ReadElementString("value")));
            reader.ReadEndElement();
        }
        SetMultipleBase10Scores(loaded);
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        // Only base-10 values are written, so raw scores on reload are rebuilt from maxScore.
        writer.WriteElementString("playerId", playerId.ToString());

        for (int i = 0; i < base10scores.Count; i++)
        {
            writer.WriteStartElement("Score");
            writer.WriteElementString("session", i.ToString());
            writer.WriteElementString("value", base10scores[i].ToString());
            writer.WriteEndElement();
        }
    }
    #endregion
}
