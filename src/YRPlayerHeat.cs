/*
 * Represents one competitor: an id, a human or bot flag, an optional bot score range, and one
 * results object per heat joined, keyed by heat id. currentHeat names the latest heat joined.
 * Scores are routed to these results, and only id and isHuman are written to XML.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

[XmlRootAttribute("Player")]
public class YRPlayerHeat : IXmlSerializable
{

	private YRPlayerHeat() {	}

	public YRPlayerHeat(bool human)
    {
        isHuman = human;
        InitHeats ();
    }

	public YRPlayerHeat(int id, bool human)
	{
		this.id = id;
		this.isHuman = human;
		InitHeats ();
	}

	public YRPlayerHeat(int id, float scoreMin, float scoreMax)
	{
		this.id = id;
		this.isHuman = false;
		this.scoreMin = scoreMin;
		this.scoreMax = scoreMax;
		InitHeats ();
	}

	[XmlElement("id")]
	public int id { get ; protected set;}

	[XmlElement("isHuman")]
	public bool isHuman { get ; protected set;}

    public float scoreMin { get; set; }
    public float scoreMax { get; set; }
    public Dictionary <int, YRHeatSessionResults> results;
    public int currentHeat;

    protected void InitHeats() {
        results = new Dictionary<int, YRHeatSessionResults>();
    }

    public void InitNextSession(int competitionId, YRContestHeat heat, float scoreForMaxPoints) {
        Debug.Log("Player " + id + " Init Heat : " + heat.id + " session");
        // The same results object goes into the player's results and the heat's playerResults, so
        // scores recorded through either are seen by both. Joining the same heat twice makes
        // Dictionary.Add throw, and bot scores are generated only after both registrations.
        YRHeatSessionResults result = new YRHeatSessionResults(competitionId, heat.id, this.id, scoreForMaxPoints);
        results.Add(heat.id, result);
        currentHeat = heat.id;
        heat.playerResults.Add(id, result);

        if (!isHuman) {
			YRCompetitionUtils.GenerateBotHeatScore(this, heat);
        }
    }

    public void SetScore(float b10score)
    {
        YRHeatSessionResults heatResults = results[currentHeat];
        // Writes at the current heat's nextSession, so each call appends the next session.
        heatResults.SetBase10Score(heatResults.nextSession, b10score);
    }

    public void SetScore(int competitionId, int heatId, int numSession, float b10score) {
		if (AppParams.Instance.logCompetition) 
		{
			Debug.LogWarning("competitionId ignored");
        }
        // competitionId plays no part in the lookup; an unknown heat id is logged and ignored.
        if (!results.ContainsKey(heatId))
        {
			Debug.Log("Player doesn't participate to this Heat");
			return;
        }

        results[heatId].SetBase10Score(numSession, b10score);

    }

    #region XML
    public System.Xml.Schema.XmlSchema GetSchema() {
        return null;
    }

    public void ReadXml(System.Xml.XmlReader reader) {
    }

    public void WriteXml(XmlWriter writer) {
        // YRFullCompetition wraps these in its Player element and adds the position, and its
        // ParsePlayer reads them back in this order.
        writer.WriteElementString("id", this.id.ToString());
        writer.WriteElementString("isHuman", this.isHuman.ToString());
    }
	#endregion
}
