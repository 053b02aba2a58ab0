/*
 * Static factories for heat players, full competitions and contest heats. Player lists put humans
 * first, with ids 0 to nbHumans-1, then bots with consecutive ids up to nbPlayers-1, so each id
 * equals its list index. Bot heat scores are generated as random values within the bot's own
 * range.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRCompetitionUtils  {

	public YRCompetitionUtils() {}

	// PlayerHeat
	public static YRPlayerHeat CreateHumanPlayer(int id){
		if(AppParams.Instance.logCompetition){
			Debug.Log("YRCompetitionUtils - Create Human Player "+id+" !");
		}
		
		return new YRPlayerHeat(id, true);
		
	}
	
	public static YRPlayerHeat CreateBotPlayer(int id){
		if(AppParams.Instance.logCompetition){
			Debug.Log("YRCompetitionUtils - Create Bot Player "+id+" !");
		}
		return new YRPlayerHeat(id, false);	
	}

	public static YRPlayerHeat CreateBotPlayer(int id, float scoreMin, float scoreMax){
		if(AppParams.Instance.logCompetition){
			Debug.Log("YRCompetitionUtils - Create Bot Player "+id+" !");
		}
		return new YRPlayerHeat(id, scoreMin, scoreMax);
	}
	
	
	// Full Competition
	public static YRFullCompetition CreateFullCompetition(int nbPlayers, int nbHumans, float scoreForMaxPoints, int timeBetweenWaves){
		
		Debug.Log("Create Full Competition");
		// A negative nbPlayers makes the List constructor throw. If nbHumans exceeds nbPlayers,
		// every human is still added and no bot is, because only CreateContestHeat clamps the
		// counts.
		List<YRPlayerHeat> players = new List<YRPlayerHeat>(nbPlayers);
		
		for(int idx=0; idx<nbHumans; idx++){
			players.Add(CreateHumanPlayer(idx));
		}
		
		for(int idx=0+nbHumans; idx<nbPlayers; idx++){
			players.Add(CreateBotPlayer(idx));
		}
		
		YRFullCompetition fullCompetition = new YRFullCompetition(players, scoreForMaxPoints, timeBetweenWaves);
		
		return fullCompetition; 
	}


	/// <summary>
	/// Same layout as the overload above, but every bot gets the given score range.
	/// </summary>
	public static YRFullCompetition CreateFullCompetition(int nbPlayers, int nbHumans, float scoreForMaxPoints, int timeBetweenWaves, float scoreBossMin, float scoreBossMax){
		
		Debug.Log("Create Full Competition");
		List<YRPlayerHeat> players = new List<YRPlayerHeat>(nbPlayers);
		
		for(int idx=0; idx<nbHumans; idx++){
			players.Add(CreateHumanPlayer(idx));
		}
		
		for(int idx=0+nbHumans; idx<nbPlayers; idx++){
			players.Add(CreateBotPlayer(idx, scoreBossMin, scoreBossMax));
		}
		
		YRFullCompetition fullCompetition = new YRFullCompetition(players, scoreForMaxPoints, timeBetweenWaves);
		
		return fullCompetition; 
	}
	
	public static YRFullCompetition CreateFullCompetition(List<YRPlayerHeat> players, float scoreForMaxPoints, int timeBetweenWaves){
		Debug.Log("Create Full Competition");
		return new YRFullCompetition(players, scoreForMaxPoints, timeBetweenWaves); 
	}
	
	
	// Contest Heat
	public static YRContestHeat CreateContestHeat(int id, int nbPlayers, int nbHumans){
		// Clamps the human count: 5 humans for 3 players gives 3 humans and no bots.
		if(nbHumans > nbPlayers){
			if(AppParams.Instance.logCompetition){
				Debug.LogWarning("YRCompetitionUtils - Can't have more human than total players !");
			}
			nbHumans = nbPlayers;
		}
		
		List<YRPlayerHeat> players = new List<YRPlayerHeat>(nbPlayers);
		
		for(int idx=0; idx<nbHumans; idx++){
			players.Add(CreateHumanPlayer(idx));
		}
		
		for(int idx=0+nbHumans; idx<nbPlayers; idx++){
			players.Add(CreateBotPlayer(idx));
		}
		
		return new YRContestHeat(id, players);
	}
	
	public static YRContestHeat CreateContestHeat(int id, List<YRPlayerHeat> players){	
		return new YRContestHeat(id, players);
	}
	
	public static YRContestHeat CreateContestHeat(int id, YRPlayerHeat player1, YRPlayerHeat player2){
		
		// Capacity 2, with player1 listed before player2.
		List<YRPlayerHeat> players = new List<YRPlayerHeat>(2);
		
		players.Add(player1);
		players.Add(player2);
		
		return new YRContestHeat(id, players);
	}
	
	public static void GenerateBotHeatScore(YRPlayerHeat bot, YRContestHeat heat){
		
		List<float> fakeScores = new List<float>();
		for(int idx=0; idx<10; idx++){
			// Ten values, each drawn from Unity's float Random.Range, where both scoreMin and
			// scoreMax are possible results.
			fakeScores.Add(Random.Range(bot.scoreMin, bot.scoreMax));
		}
		
		// The heat must already hold a result entry keyed by bot.id. Otherwise the dictionary
		// lookup throws KeyNotFoundException.
		heat.playerResults[bot.id].SetMultipleScores(fakeScores);
	}
	
	
	
	public static int CountHumans(List<YRPlayerHeat> players){
		// A null list counts as zero humans and only logs a warning when competition logging is
		// on.
		if(players == null){
			if(AppParams.Instance.logCompetition){
				Debug.LogWarning("YRCompetitionUtils - Cant count Humans, list is null !");
			}
			return 0;
		}
		int humans = 0;
		foreach(YRPlayerHeat player in players){
			if(player.isHuman){
				humans++;
			}
		}
		
		return humans;
	}
}
