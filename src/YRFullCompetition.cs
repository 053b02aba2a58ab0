/*
 * Runs a single-elimination competition in which pairs of players meet in heats over successive
 * rounds, and saves and restores it as XML. Construction shuffles players into bracket slots,
 * pairs neighbouring slots into the first round's heats, and starts each player's results for that
 * heat. A score flows from SetScore to the player's current heat, found through heatPositions.
 * CheckCompleted then records each heat's winner, so CreateHeatsForRound can pair consecutive
 * winners into the next round. Heat ids run on through all rounds in order, so round boundaries
 * follow from the player count alone, and bot pacing derives played waves from the start time, the
 * seconds per wave and skipped waves.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System;

public class YRFullCompetition : IXmlSerializable
{
	private YRFullCompetition() { }

	public YRFullCompetition(List<YRPlayerHeat> players, float scoreForMaxPoints, int timeWaves)
    {
		// A timeWaves of zero keeps the field's default of 15 seconds, which the error message
		// reports; any other value, negative included, is taken as given.
		if(timeWaves == 0)
        {
			Debug.LogError("[YRFullCompetition] Error : Time between waves can't be Zero. Default value will be used : " + timeBetweenWaves);
        }
		else
        {
			timeBetweenWaves = timeWaves;    
        }

        this.players = players;
        // nbPlayers comes from the list's Count and must be set before InitCompetition, which
        // sizes the bracket from it; the caller's list itself is stored.
        this.nbPlayers = players.Count;
        this.scoreForMaxPoints = scoreForMaxPoints;

        InitCompetition();
    }

    public int id { get; set; }

    public int SpotUniqueId { get; set; }
    // Players and order
    public int nbPlayers { get; set; }
    public int nbPlayerPerHeat { get; set; }

    // Contests and rounds
    public int nbContests { get; set; }
    public int nbRounds { get; set; }
    
    // Players
    public List<YRPlayerHeat> players { get; set; }
    /// <summary>
    /// After MixPlayers this maps a bracket slot to an index into players; slots 2k and 2k+1 meet
    /// in first-round heat k.
    /// </summary>
    [XmlElement("position")]
    public Dictionary<int, int> playerPositions { get; set; }

    // Heats
    public List<YRContestHeat> heats { get; set; }
    /// <summary>
    /// Maps a heat id to its index in currentHeats; it covers only the current round.
    /// </summary>
    public Dictionary<int, int> heatPositions { get; set; }

    // Score 
    public float scoreForMaxPoints { get; set; }

    // Current Round 
    public int currentRound { get; set; }
    public List<YRContestHeat> currentHeats { get; set; }
    /// <summary>
    /// Maps a heat id to the winner's index in players: the current round's heats after
    /// CheckCompleted, and every completed heat after a restore.
    /// </summary>
    public Dictionary<int, int> winners { get; set; }

    /// <summary>
    /// completed means every current heat is done; finished means that happened on the last round.
    /// </summary>
    public bool completed { get; protected set; }
    public bool finished { get; protected set; }
    public bool readyForNextRound { get; protected set; }

    /// <summary>
    /// Order matters: playerPositions must exist before MixPlayers fills it, and nbRounds must be
    /// set before InitFirstRound, whose heat count is 2^(nbRounds - 1).
    /// </summary>
    public void InitCompetition()
    {
        Debug.Log("Init Competition");
        startingDate = System.DateTime.Now;
        InitPlayers();
        MixPlayers();

        nbContests = GetNbContests();
        InitHeats();

        nbRounds = GetNbRounds();
        InitFirstRound();
    }

    protected void InitPlayers()
    {
        playerPositions = new Dictionary<int, int>(nbPlayers);
    }

    protected void MixPlayers()
    {
        List<int> ids = new List<int>();
        for(int i = 0; i < nbPlayers; i++)
        {
            ids.Add(i);
        }

        // Example with 4 players: ids 0..3 shuffled to [2, 0, 3, 1] put player 2 in slot 0 and
        // player 0 in slot 1, so players 2 and 0 meet first.
        ContainersTool.Shuffle<int>(ids);

        for (int i = 0; i < nbPlayers; i++)
        {
            playerPositions.Add(i, ids[i]);
        }
    }

    protected void InitHeats()
    {
        heats = new List<YRContestHeat>();
        heatPositions = new Dictionary<int, int>(nbContests);
    }

    #region XML    
    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
    {
        return null;
    }

    /// <summary>
    /// Elements are read by name in exactly the order WriteXml writes them, so reordering either
    /// side makes ReadStartElement throw. ReadXml also consumes the outer YRFullCompetition
    /// element, which WriteXml does not write.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        // RestoreCompetitionStatus rebuilds the rest of the state but not these flags, so they
        // start cleared.
        completed = false;
        finished = false;
        reader.ReadStartElement("YRFullCompetition");
        reader.ReadStartElement("Competition");

        reader.ReadStartElement("skippedWaves");
        BotPlayedWavesSkipped = int.Parse(reader.ReadString()); ;
        reader.ReadEndElement();

        reader.ReadStartElement("startingDate");
        startingDate = User.ParseSavedDate(reader.ReadString()); ;
        reader.ReadEndElement();

        reader.ReadStartElement("timeBetweenWaves");
        timeBetweenWaves = int.Parse(reader.ReadString()); ;
        reader.ReadEndElement();

        reader.ReadStartElement("id");
        this.id = int.Parse(reader.ReadString());
        reader.ReadEndElement();

        reader.ReadStartElement("SpotUniqueId");
        this.SpotUniqueId = int.Parse(reader.ReadString());
        reader.ReadEndElement();

        reader.ReadStartElement("type");
        string readType = reader.ReadString();
        reader.ReadEndElement();

        reader.ReadStartElement("nbPlayers");
        this.nbPlayers = int.Parse(reader.ReadString());
        reader.ReadEndElement();

        // Players must be read before Heats, since ParseHeat looks each result's player up by
        // index in this list; playerPositions is recreated because ParsePlayer adds to it.
        players = new List<YRPlayerHeat>();
        playerPositions = new Dictionary<int, int>();

        reader.ReadStartElement("Players");
        // The loop runs while the reader sits on a Player element; each ParsePlayer leaves it past
        // that Player's end tag.
        while (reader.LocalName == "Player")
        {
            players.Add(ParsePlayer(reader));
        }
        reader.ReadEndElement();

        heats = new List<YRContestHeat>();
        reader.ReadStartElement("Heats");

        // maxScore precedes the Heat elements because ParseResult builds each result with
        // scoreForMaxPoints.
        reader.ReadStartElement("maxScore");
        this.scoreForMaxPoints = float.Parse(reader.ReadString());
        reader.ReadEndElement();

        reader.ReadStartElement("currentRound");
        this.currentRound = int.Parse(reader.ReadString());
        reader.ReadEndElement();
        while (reader.LocalName == "Heat")
        {
            heats.Add(ParseHeat(reader));
        }
        reader.ReadEndElement();

        reader.ReadEndElement();
        reader.ReadEndElement();
        // Round count, current heats, heat positions and winners are not saved; they are
        // recomputed from the loaded heats.
        RestoreCompetitionStatus();
    }

    private YRPlayerHeat ParsePlayer(XmlReader reader)
    {
        reader.ReadStartElement("Player");

        reader.ReadStartElement("id");
        int playerId = int.Parse(reader.ReadString());
        reader.ReadEndElement();

        reader.ReadStartElement("isHuman");
        bool human = bool.Parse(reader.ReadString());
        reader.ReadEndElement();

        YRPlayerHeat player = new YRPlayerHeat(playerId, human);

        reader.ReadStartElement("position");
        // The position is keyed by player id, matching the playerPositions[player.id] lookup in
        // WriteXml.
        playerPositions.Add(player.id, int.Parse(reader.ReadString()));
        reader.ReadEndElement();

        reader.ReadEndElement();

        return player;
    }

    private YRContestHeat ParseHeat(XmlReader reader)
    {
        reader.ReadStartElement("Heat");

        reader.ReadStartElement("id");
        int resultId = int.Parse(reader.ReadString());
        reader.ReadEndElement();

        reader.ReadStartElement("nbPlayers");
        int resultNbPLayers = int.Parse(reader.ReadString());
        reader.ReadEndElement();

        List<YRHeatSessionResults> resultList = new List<YRHeatSessionResults>();
        List<YRPlayerHeat> players = new List<YRPlayerHeat>();

        while (reader.LocalName == "Result")
        {
            YRHeatSessionResults result = ParseResult(reader, resultId);
            resultList.Add(result);
            // result.playerId is used as an index into players, which finds the right player only
            // when ids equal list positions.
            YRPlayerHeat player = this.players[result.playerId];
            player.results.Add(resultId, result);
            // Heats are saved round by round, so the last one read is the player's current heat.
            player.currentHeat = resultId;
            players.Add(player);
        }
        reader.ReadEndElement();

        // The heat is built from all players whose results were read, then given those results,
        // and CheckComplete runs on the restored state.
        YRContestHeat contestWithPlayers = YRCompetitionUtils.CreateContestHeat(resultId, players);

        foreach (YRHeatSessionResults result in resultList)
        {
            contestWithPlayers.SetResults(result);
        }

        contestWithPlayers.CheckComplete();

        return contestWithPlayers;
    }

    private YRHeatSessionResults ParseResult(XmlReader reader, int heatId)
    {
        reader.ReadStartElement("Result");
        reader.ReadStartElement("playerId");

        int id = int.Parse(reader.ReadString());
        reader.ReadEndElement();

        YRHeatSessionResults result = new YRHeatSessionResults(this.id, heatId, id, scoreForMaxPoints);
        List<float> b10Scores = new List<float>();

        while (reader.LocalName == "Score")
        {
            reader.ReadStartElement("Score");
            reader.ReadStartElement("session");
            // The session number is read past; scores keep the order in which they appear.
            int numSession = int.Parse(reader.ReadString());
            reader.ReadEndElement();
            reader.ReadStartElement("value");
            float score = float.Parse(reader.ReadString());
            reader.ReadEndElement();
            b10Scores.Add(score);
            reader.ReadEndElement();
        }

        result.SetMultipleBase10Scores(b10Scores);
        // SetMultipleBase10Scores copies the values into the result's own lists, so clearing
        // b10Scores afterward leaves the result intact.
        b10Scores.Clear();

        reader.ReadEndElement();

        return result;
    }

    public void WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement("Competition");
        
        writer.WriteElementString("skippedWaves", BotPlayedWavesSkipped.ToString());
        writer.WriteElementString("startingDate", startingDate.ToString());
        writer.WriteElementString("timeBetweenWaves", timeBetweenWaves.ToString());
        writer.WriteElementString("id", id.ToString());
        writer.WriteElementString("SpotUniqueId", SpotUniqueId.ToString());
        // More than one heat gives FULL_COMPETITION; a two-player competition, with a single heat,
        // gives CONTEST_HEAT.
        writer.WriteElementString("type", nbContests > 1 ? "FULL_COMPETITION" : "CONTEST_HEAT");
        writer.WriteElementString("nbPlayers", nbPlayers.ToString());
        writer.WriteStartElement("Players");
        foreach (var player in players)
        {
            writer.WriteStartElement("Player");
            player.WriteXml(writer);
            // The position written for player p is playerPositions[p], so the dictionary
            // round-trips key for key when player ids run 0 to nbPlayers - 1.
            writer.WriteElementString("position", playerPositions[player.id].ToString());
            writer.WriteEndElement();
        }

        writer.WriteEndElement();

        writer.WriteStartElement("Heats");

        writer.WriteElementString("maxScore", scoreForMaxPoints.ToString());
        writer.WriteElementString("currentRound", currentRound.ToString());

        // Heats are written in creation order, round by round; RestoreCompetitionStatus relies on
        // this to find the current round's heats at the end of the list.
        foreach (YRContestHeat heat in heats)
        {
            writer.WriteStartElement("Heat");
            heat.WriteXml(writer);
            writer.WriteEndElement();
        }

        writer.WriteEndElement();

        writer.WriteEndElement();
    }
    #endregion


	#region Init methods
    

    /// <summary>
    /// Pairs slots 0-1, 2-3 and so on into heats with ids 0, 1, and so on; 8 players give heats 0
    /// to 3. Each InitNextSession creates the player's result for the heat and sets its
    /// currentHeat, and CheckComplete runs only after both players have joined.
    /// </summary>
    public void InitFirstRound()
    {
		currentRound = 1;

        CreateHeatsForFirstRound();

        // Create every contest
        int heatIndex = 0;
        // Expects an even player count: with an odd one, the last i + 1 is not a key of
        // playerPositions and the lookup throws KeyNotFoundException.
        for (int i = 0; i < nbPlayers; i += 2)
        {
            YRPlayerHeat player1 = players[playerPositions[i]];
            YRPlayerHeat player2 = players[playerPositions[i + 1]];


            YRContestHeat heat = YRCompetitionUtils.CreateContestHeat(heatIndex, player1, player2);
            currentHeats.Add(heat);     
            heatPositions.Add(heat.id, heatIndex);
            heats.Add(heat);		

			player1.InitNextSession(id, heat, scoreForMaxPoints);
			player2.InitNextSession(id, heat, scoreForMaxPoints);
            

			heat.CheckComplete();
            heatIndex++;
        }

        // Check every heat is created correctly
        if (currentHeats.Count < nbPlayers / 2) Debug.LogWarning("Unexpected number of contest created : " + currentHeats.Count + " of " + nbPlayers * .5f);
    }

    private void RestoreCompetitionStatus()
    {
        nbRounds = GetNbRounds();
        // Here nbContests holds the current round's heat count, not the total from GetNbContests.
        nbContests = GetNbContestForRound(currentRound);
        currentHeats = new List<YRContestHeat>(nbContests);
        heatPositions = new Dictionary<int, int>();
        winners = new Dictionary<int, int>();

        for (int i = 0; i < heats.Count; ++i)
        {
            YRContestHeat restoredHeat = heats[i];
            
            // The current round's heats are the last nbContests in the list: with 8 players in
            // round 2, nbContests is 2, so heats 4 and 5 of 0 to 5 become current at positions 0
            // and 1.
            if (i >= heats.Count - nbContests)
            {
                heatPositions.Add(restoredHeat.id, currentHeats.Count);
                currentHeats.Add(restoredHeat);
            }
            
            // Winners are restored for completed heats of every round, keyed by heat id, so the
            // next round's pairing can find the previous round's winners.
            if (restoredHeat.completed)
            {
                winners.Add(restoredHeat.id, restoredHeat.GetWinner());
            }
        }
    }

    public void InitCurrentRound()
    {
        InitRound(currentRound);
    }

    public void FinishCurrentRound()
    {
        Debug.Log("Finishing Round");
        FinishCurrentHeats();
    }


    /// <summary>
    /// Calls Finish only on heats not yet complete; both FinishCurrentRound and
    /// FillPlayerScoresWithZeros come here.
    /// </summary>
    private void FinishCurrentHeats()
    {
    	foreach(YRContestHeat heat in currentHeats)
        {
        	if(!heat.completed)
    		{
				Debug.Log("Finish heat " + heat.id);
        		heat.Finish();
    		}
        }
    }

    public void InitNextRound()
    {
        // currentRound must advance before InitRound, and the previous round's winners must
        // already be recorded by CheckCompleted.
        completed = false;
        currentRound++;
        InitRound(currentRound);
    }

    public void InitRound(int numRound)
    {
		// Round 1 has no previous winners, so it is built from the shuffled slots instead.
		if(numRound <= 1)
        {
            Debug.Log("Initialise round 1");
            InitFirstRound();
            return;
        }

        Debug.Log("Init round " + numRound);
        CreateHeatsForRound(numRound);
    }

    protected void CreateHeatsForFirstRound()
    {
        int nbCurrentContest = GetNbContestForRound(1);       
        currentHeats = new List<YRContestHeat>(nbCurrentContest);
    }

    protected void CreateHeatsForCurrentRound()
    {
        CreateHeatsForRound(currentRound);
    }

    /// <summary>
    /// Heat ids continue across rounds. With 8 players, round 2 creates heat 4 from the winners of
    /// heats 0 and 1 and heat 5 from those of heats 2 and 3; round 3 creates heat 6 from the
    /// winners of heats 4 and 5.
    /// </summary>
    protected void CreateHeatsForRound(int numRound)
    {
        int nbContestForRound = GetNbContestForRound(numRound);
        int startContestId = GetStartContestIdOfRound(numRound);
        int endContestId = startContestId + nbContestForRound;

        int startContestOfPrevRound = GetStartContestIdOfRound(numRound - 1);
        int previousWinnersIndex = startContestOfPrevRound;

        currentHeats = new List<YRContestHeat>(nbContestForRound);

        // Only the new round's heats are mapped from here on, so a player whose currentHeat is an
        // earlier heat has no entry.
        heatPositions.Clear();

        // Create every contest
        for (int i = startContestId; i < endContestId; i++)
        {
            // Keys of winners are the previous round's heat ids, taken in consecutive pairs;
            // values are indices into players.
            YRPlayerHeat player1 = players[winners[previousWinnersIndex]];
            YRPlayerHeat player2 = players[winners[previousWinnersIndex + 1]];

            YRContestHeat heat = YRCompetitionUtils.CreateContestHeat(i, player1, player2);
            currentHeats.Add(heat);
            heatPositions.Add(heat.id, i - startContestId);
            heats.Add(heat);

            InitPlayerHeat(player1, heat);
            InitPlayerHeat(player2, heat);
            previousWinnersIndex += 2;
        }
    }

    protected void InitPlayerHeat(YRPlayerHeat player, YRContestHeat heat)
    {   
		player.InitNextSession(id, heat, scoreForMaxPoints);
    }
	#endregion

	#region Score methods
    /// <summary>
    /// Finds the single human by list index; with zero or several humans it logs an error and
    /// records nothing.
    /// </summary>
    public void SetScore(float score)
    {
        int humanId = -1;
        int nbHumans = 0;

        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].isHuman)
            {
                humanId = i;
                nbHumans++;
            }
        }

        if(nbHumans != 1)
        {
            Debug.LogError("[YRFullCompetition] SetScore : Competition must contain exactly one human player (this competition contains " + nbHumans + " humans).");
            return;
        }

        SetScore(humanId, score);
    }

    /// <summary>
    /// Same single-human check as SetScore(float), but replaces the human's lowest session score
    /// instead of adding a session.
    /// </summary>
    public void OverwriteLowestScore(float score)
    {
        int humanId = -1;
        int nbHumans = 0;

        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].isHuman)
            {
                humanId = i;
                nbHumans++;
            }
        }

        if (nbHumans != 1)
        {
            Debug.LogError("[YRFullCompetition] SetScore : Competition must contain exactly one human player (this competition contains " + nbHumans + " humans).");
            return;
        }

        OverwriteLowestScore(humanId, score);
    }

    /// <summary>
    /// playerId serves both as the index into players and as the id passed to the heat. The lookup
    /// goes player, currentHeat id, heatPositions, currentHeats; if the player's currentHeat is not
    /// in the current round, heatPositions throws KeyNotFoundException.
    /// </summary>
    public void SetScore(int playerId, float score)
    {
		if(playerId < 0)
		{
			Debug.LogError("Player Id can't be negative.");
			return;
		}
        int heatId = players[playerId].currentHeat;
        foreach (YRContestHeat heat in currentHeats)
        {
            int id = heat.id;
            Debug.Log("heatId : " + id);
        }
		int index = heatPositions[heatId];
        currentHeats[index].SetScore(playerId, score);
    }

    public void OverwriteLowestScore(int playerId, float score)
    {
        if (playerId < 0)
        {
            Debug.LogError("Player Id can't be negative.");
            return;
        }
        int heatId = players[playerId].currentHeat;
        foreach (YRContestHeat heat in currentHeats)
        {
            int id = heat.id;
            Debug.Log("heatId : " + id);
        }
        int index = heatPositions[heatId];
        currentHeats[index].OverwriteLowestScore(playerId, score);
    }

    /// <summary>
    /// Skips the current-round lookup and writes a base-10 score straight into the player's result
    /// for heat numHeat.
    /// </summary>
    public void SetScore(int playerId, int numHeat, int numSession, float score)
    {
        players[playerId].SetScore(id, numHeat, numSession, score);
    }

	/// <summary>
	/// Stays false on the last round; otherwise it turns true only once every current heat is
	/// complete, and an incomplete heat leaves the previous value as it was.
	/// </summary>
	protected void CheckReadyForNextRound()
    {
		if(currentRound == nbRounds)
        {
            readyForNextRound = false;
            return;
        }
	
        foreach (YRContestHeat heat in currentHeats)
        {
            if (!heat.completed) {
                return;
            }
        }
		
		readyForNextRound = true;
	}

    /// <summary>
    /// Returns without change while any current heat is incomplete. Once all are done it records
    /// each heat's winner. On the last round, where a single heat remains, it also marks the
    /// competition finished.
    /// </summary>
    public void CheckCompleted()
    {
        foreach (YRContestHeat heat in currentHeats)
        {
            if (!heat.completed) {
                return;
            }
        }						  

        completed = true;
        FindWinnersOfCurrentRound();

		if(completed && currentRound == nbRounds)
        {
			finished = true;
		}	
    }

    protected void FindWinnersOfCurrentRound()
    {
        if (winners == null) { winners = new Dictionary<int, int>(); }
        winners.Clear();

        foreach (YRContestHeat heat in currentHeats)
        {
            winners.Add(heat.id, heat.GetWinner());
        }
    }

    /// <summary>
    /// After the final round currentHeats holds the one final heat, so its winner is the champion,
    /// as an index into players; before that the result is -1.
    /// </summary>
    public int GetWinner()
    {
        if (finished) { 
			return winners[currentHeats[0].id];
		}
        else return -1;
    }
    #endregion

    #region Bot Scoring Pacing
    /// <summary>
    /// Records the human's score, then checks whether the round is now complete.
    /// </summary>
    public void SubmitScore(float score)
    {
        SetScore(score);
        CheckCompleted();
        }

    public void SkipBotWaveTime() {
        BotPlayedWavesSkipped++;
    }

    public void FillPlayerScoresWithZeros()
    {
        FinishCurrentHeats();
    }

    public int GetBotPlayedWavesSinceStartTime()
    {
        // The default cap of 10 matches the ten sessions a heat result holds.
        return GetBotPlayedWavesSinceStartTime(10);
    }

    /// <summary>
    /// Elapsed whole seconds are divided by timeBetweenWaves with integer division, skipped waves
    /// are added, and the sum is capped at nextSession. Example: 100 s at 15 s per wave gives 6,
    /// plus 2 skipped is 8, under a cap of 10.
    /// </summary>
    public int GetBotPlayedWavesSinceStartTime(int nextSession) {
        int nbTurnsLeft = (int)(System.DateTime.Now - startingDate).TotalSeconds / timeBetweenWaves;
        nbTurnsLeft += BotPlayedWavesSkipped;

        return Mathf.Min(nbTurnsLeft, nextSession);
    }

    /// <summary>
    /// Returns the human's player.id, whereas SetScore(float) uses the list index.
    /// </summary>
    public int GetHumanPlayerId()
    {
        foreach (var player in players)
        {
            if (player.isHuman)
            {
                return player.id;
            }
        }
        Debug.LogWarning("[YRFullCompetition] Trying to retrieve HumanPlayerId in a competition with no human player. Returning -1");
        return -1;
    }

    public int GetFirstBotId() {
        foreach (var player in players) {
            if (!player.isHuman) {
                return player.id;
            }
        }
        Debug.LogWarning("[YRFullCompetition] Trying to retrieve FirstBotPlayerId in a competition with no bot. Returning -1");
        return -1;
    } 
    #endregion

    public int GetNbContests()
    {
        // Single elimination needs one heat per eliminated player: 8 players give 7 heats.
        return nbPlayers - 1;
    }

    public int GetNbRounds()
    {
        // Each round halves the players: 2 players give 1 round, 8 give 3.
        return (int)Mathf.Log(nbPlayers, 2);
    }

    public int GetNbContestForRound(int numRound)
    {
        // With nbRounds 3, round 1 has 4 heats, round 2 has 2, round 3 has 1, and round 0 gives 8.
        return (int)Mathf.Pow(2, nbRounds - numRound);
    }

    public int GetStartContestIdOfRound(int numRound)
    {
        // A round's first heat id is the player count minus the previous round's heat count: with
        // 8 players, round 1 starts at 8 - 8 = 0, round 2 at 8 - 4 = 4 and round 3 at 8 - 2 = 6.
        return nbPlayers - GetNbContestForRound(numRound - 1);
    }

    public YRPlayerHeat GetHumanPlayer()
    {
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].isHuman)
            {
                return players[i];
            }
        }
        Debug.LogError("[YRFullCompetition] Trying to retrieve human player in a competition where there is none.");
        return null;
    }

    public int GetRemainingTimeForPlayerInSeconds()
    {
        TimeSpan ts;
        if(GameManager.Instance.CurrentCompetition != null)
        {
            // Reads the competition held by GameManager.Instance, not this instance. The window is
            // ten waves from the start: at 15 s per wave it lasts 150 s, so 40 s in it returns
            // 110, and it goes negative once the window has passed.
            ts = GameManager.Instance.CurrentCompetition.startingDate + System.TimeSpan.FromSeconds(10.0f * (float)GameManager.Instance.CurrentCompetition.timeBetweenWaves) - DateTime.Now;
        }
		else
		{
			// Without a current competition the remaining time is 0.
			ts = TimeSpan.Zero;	
		}
        return (int)ts.TotalSeconds;
    }

    public YRHeatSessionResults GetHumanHeatSessionResult()
    {
        // The returned player.id then serves as an index into players and as the key of the heat's
        // playerResults.
        int id = GetHumanPlayerId();
        if (id == -1)
        {
            Debug.LogError("NO HUMAN PLAYER IN COMPETITION.");
            return null;
        }
        // The human's own current heat, wherever the shuffle placed it.
        return currentHeats[heatPositions[players[id].currentHeat]].playerResults[id];
    }

    /// <summary>
    /// Anchors bot pacing and the remaining-time window; set at creation and restored from XML.
    /// </summary>
    public DateTime startingDate;
    public int timeBetweenWaves = 15;
    /// <summary>
    /// Added on top of the waves elapsed by time, and saved as skippedWaves.
    /// </summary>
    private int BotPlayedWavesSkipped;
}
