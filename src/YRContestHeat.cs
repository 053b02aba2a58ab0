/*
 * A single heat: its players, their ids and a results dictionary keyed by player id. The
 * dictionary starts empty and must be filled through SetResults before SetScore,
 * OverwriteLowestScore, CheckComplete or WriteXml reach a player. Otherwise the lookup throws
 * KeyNotFoundException. The completed flag is set when every listed player's result is complete,
 * or forced by Finish. XML output holds id, nbPlayers and one Result per player. Reading rebuilds
 * the results and counts but not the players or idPlayers lists.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

	
public class YRContestHeat : IXmlSerializable  {
	
	public int id;	
	public List<YRPlayerHeat> players;
	public List<int> idPlayers;
	public int nbPlayers;
	
	public bool completed {get; protected set;}
	
	public Dictionary<int,YRHeatSessionResults> playerResults;
	
	public YRContestHeat(){}
	
	// Contstructor
	public YRContestHeat(int id, List<YRPlayerHeat> players){
		
		InitHeat(id, players);
		InitPlayerResults();
	}


	/// <summary>
	/// Stores the list itself rather than a copy, and records each player's id in list order.
	/// </summary>
	public void InitHeat(int id, List<YRPlayerHeat> players){
		this.id = id;
		this.players = players;
		nbPlayers = players.Count;
		
		idPlayers = new List<int>();
		foreach(YRPlayerHeat player in players){
			idPlayers.Add(player.id);
		}
	}
	
	protected void InitPlayerResults(){
		
		playerResults = new Dictionary<int, YRHeatSessionResults>();
	}
	
	public void SetScore(int idPlayer, float score) {
		Debug.Log("Score Set for player : "+idPlayer);
		playerResults[idPlayer].SetScore(score);
		CheckComplete();
	}
	
	public void OverwriteLowestScore(int idPlayer, float score){
		Debug.Log("Score Set for player : "+idPlayer);
		playerResults[idPlayer].OverwriteLowestScore(score);
		CheckComplete();
	}
	
	public void SetResults(YRHeatSessionResults results) {
		// Dictionary.Add throws ArgumentException when a result for the same playerId is already
		// present.
		playerResults.Add(results.playerId, results);
	}
	
	public int GetWinner(){
		
		// Starting at -1 lets any score above -1 win. Ties keep the first entry enumerated, and an
		// empty dictionary returns -1.
		float higestScore = -1f;
		int idWinner = -1;
		
		foreach( KeyValuePair<int,YRHeatSessionResults> playerResult in playerResults){
			
			float playerScore = playerResult.Value.heatScore;
			
			if(playerScore > higestScore){
				higestScore = playerScore;
				idWinner = playerResult.Key;
			}
		}
		
		return idWinner;
	}
	
	public void CheckComplete(){
		
		foreach(int idPlayer in idPlayers){
			if(!playerResults[idPlayer].completed){
				return; // One player not complete, we pass
			}
		}
		
		// Only ever set to true here, so a completed heat stays completed.
		completed = true;
	}
	
	public void Finish(){
		foreach(YRPlayerHeat player in players){
			// Uses each player's own results indexed by this heat's id, not the heat's
			// playerResults dictionary.
			if(!player.results[id].completed){
				Debug.Log("Finish Player "+player.id+" sessions");
				player.results[id].FinishSession();
			}
		}
		
		completed = true;
	}
	
	// XML
	public XmlSchema GetSchema(){
		return null;
	}

	public void ReadXml(XmlReader reader){
		// Elements must appear in this order: wrapper start, id, nbPlayers, then zero or more
		// Result elements.
		reader.ReadStartElement();
		id = int.Parse(reader.ReadElementString("id"));
		nbPlayers = int.Parse(reader.ReadElementString("nbPlayers"));
		InitPlayerResults();
		// MoveToContent skips non-content nodes. The loop stops at the first node that is not a
		// Result element, normally the wrapper's end tag.
		while(reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Result"){
			// The heat's XML holds no max score, so raw scores are not restored, only the scaled ones.
			YRHeatSessionResults result = new YRHeatSessionResults(0, id, 0, 0f);
			result.ReadXml(reader);
			SetResults(result);
		}
		// Consumes the wrapper's end tag so the caller's reader continues after this heat.
		reader.ReadEndElement();
	}
	
	public void WriteXml(XmlWriter writer){
		writer.WriteElementString("id", id.ToString());
		writer.WriteElementString("nbPlayers", nbPlayers.ToString());
		
		// One Result is written per listed player, in list order.
		foreach(YRPlayerHeat player in players){
			writer.WriteStartElement("Result");
			playerResults[player.id].WriteXml(writer);
			writer.WriteEndElement();
		}
		
	}
}
