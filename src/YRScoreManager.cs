/*
 * Tracks a rider's score over a run. Each per-frame update adds riding points and wave time, opens
 * and closes barrels (tubes), sums cutback points and closes combos once no trick has finished for
 * over a second. Trick, floater, tube and combo results are appended to lists and announced by
 * queuing YRScoreEvent objects whose "index" parameter points into those lists; popEvent hands the
 * events out in order. Calibration objects and per-run counters feed trick scoring, and the
 * mission, run log and gameplay screen are notified along the way. setTricks seeds the repetition
 * map and calls reset, which clears all run state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class YRScoreManager
{
	protected float __totalTime = 0.0f;
	protected float __waveTime = 0.0f;
	protected float __score = 0.0f;
	/// <summary>
	/// Shadow value kept at score + 1000 by addPts and reset; getScore returns 0 if the two drift
	/// more than 0.1 apart.
	/// </summary>
	protected float __score1000; // stupid assert (debug) to check that score is calculated correctly

	// public lists for access from other objects
	protected ArrayList __tricksDone = null;
	/// <summary>
	/// Like the trick list, these lists are only appended to during a run, because event "index"
	/// parameters and combo indexes refer to positions in them; only reset clears them.
	/// </summary>
	protected ArrayList __combosDone = null;
	protected ArrayList __tubesDone = null;
	/// <summary>
	/// Repetition count per trick; getPtsForTrick divides a trick's points by it. setTricks fills
	/// it with zeros and reset zeroes it again.
	/// </summary>
	protected Dictionary<YRTrickName, int> __nbItTricks = null; // in the current wave

	// Events thrown
	protected YRTube __currentTube = null;
	protected YRCombo __currentCombo = null;
	/// <summary>
	/// Seconds in the tube area for the current barrel, zeroed on the frame the rider enters the
	/// area.
	/// </summary>
	protected float __dtTubeIn = 0.0f;
	/// <summary>
	/// Area seen on the previous update; comparing it with the current area detects the frames
	/// where the rider enters or leaves the tube.
	/// </summary>
	protected YRWaveArea __oldState;

	// Internal vars
	protected float __dtSinceLastTrick; // for tricks grouping in combos
	/// <summary>
	/// True from launchTrick until getPtsForTrick; while it is set, update keeps an open combo
	/// alive even past the time window.
	/// </summary>
	protected bool __inTrick; // for tricks grouping in combos
	protected float __takeOffHeight;
	protected float __takeOffHollow;
	/// <summary>
	/// Cutback points per second at full speed, before the 0.8 factor: full speed for 0.5 s adds
	/// 0.5 × 1000 × 0.8 = 400.
	/// </summary>
	protected float __coefCutback = 1000f;
	/// <summary>
	/// FIFO of YRScoreEvent objects, filled by pushEvent and taken one at a time by popEvent.
	/// </summary>
	protected Queue __events;
	/// <summary>
	/// Key collection of the dictionary given to setTricks, kept so reset can zero the repetition
	/// counts; null until setTricks runs.
	/// </summary>
	protected ICollection __tricksKeys;
	/// <summary>
	/// Summed by update during cutbacks and cleared by EndStepTrick and reset.
	/// </summary>
	protected float __ptsCutback = 0.0f;

    /// <summary>
    /// Floater state: update adds to the duration only while the rider is neither in the air nor on
    /// the wave, and stopFloater turns the duration into points.
    /// </summary>
    protected float __dtFloater = 0.0f;
    protected bool __inFloater = false;
    protected float __floaterHeight = 0.0f;

    /// <summary>
    /// Seconds spent in front of the lip while on the wave. Once this passes the trigger, the
    /// restart alert is shown a single time; leaving the lip clears the time, the latch and the
    /// alert.
    /// </summary>
    protected float timeInFrontOfLip = 0.0f;
    protected float timeInfrontOfLipTrigger = 3.0f;
    protected bool shouldShowRestartAlert = false;

    protected GameplayManager gameplayManager;
    protected YRRun run;
    protected YRRunLog runLog;
    protected YRMission mission;
    protected UIScreenGameplay screenGameplay;

    // Calibration
    public YRTrickCalibration trickCalibration;
    public YRScoreCalibration scoreCalibration;

    /// <summary>
    /// Run-wide counts per trick and per step name, starting at 1 on first use. The count minus one
    /// is passed to trick scoring as the number of earlier performances.
    /// </summary>
    public Dictionary<YRTrickName, int> nbTrickPerformed;
    public Dictionary<string, int> nbStepTrickPerformed;

	/// <summary>
	/// Needs gameplayManager and YREngineController.Instance to exist. A missing engine mission is
	/// replaced by a default YRMission, so later mission calls need no null check.
	/// </summary>
	public YRScoreManager(GameplayManager gameplayManager)
	{
		__tricksDone = new ArrayList();
		__combosDone = new ArrayList();
		__tubesDone = new ArrayList();
		__events = new Queue();
		__nbItTricks = new Dictionary<YRTrickName, int>();

        this.gameplayManager = gameplayManager;
        this.mission = gameplayManager.engineMission;
        if (this.mission == null)
        {
            Debug.LogWarning("Default mission loaded because no mission found attached on gameplayManager ");
            this.mission = new YRMission();
        }
        this.mission.gameplayManager = gameplayManager;

        // run and runLog may be null, and each use below checks them.
        run = YREngineController.Instance.run;
        runLog = YREngineController.Instance.runLog;
        screenGameplay = UIScreenGameplay.Instance;

        trickCalibration = new YRTrickCalibration();
        scoreCalibration = new YRScoreCalibration();

        nbTrickPerformed = new Dictionary<YRTrickName, int>();
        nbStepTrickPerformed = new Dictionary<string, int>();
	}

	protected static float DT_TUBE_MIN = 0.5f;
	/// <summary>
	/// Longest gap in seconds between one trick finishing and the next launching for both to count
	/// as a combo; update also closes an idle combo after this long.
	/// </summary>
	protected static float MAX_DELTAT_COMBO = 1.0f;
	protected static float SCORE_COEF_AIR = 360f;
	protected static float SCORE_COEF_SPEED = 200f;
	protected static float SCORE_COEF_BALANCE = 280f;
    /// <summary>
    /// Floater points per second: a 2 s floater scores 2 × 3000 = 6000.
    /// </summary>
    protected static float PTS_FLOATER = 3000f;

    /** Call at init of YRGUIGame script. Used to init maps */
    public void setTricks(Dictionary<YRTrickName, YRTrick> _tricks)
	{
		// Clearing first lets setTricks run again with a new trick set without Add throwing on
		// keys already present.
		__nbItTricks.Clear();
		__tricksKeys = _tricks.Keys;
		foreach (YRTrickName id in __tricksKeys)
		{
			__nbItTricks.Add(id, 0);
		}
		reset();
	}

	/// <summary>
	/// Returns every run-level field to its starting value; the queue is emptied, so any events not
	/// yet taken are lost.
	/// </summary>
	public void reset()
	{
		__events.Clear();
		__totalTime = 0;
		__waveTime = 0;
		__score = 0;
		// Matches __score + 1000, so getScore's check passes at zero.
		__score1000 = 1000;
		__tricksDone.Clear();
		__combosDone.Clear();
		__tubesDone.Clear();
		__currentTube = null;
		__currentCombo = null;
		__dtTubeIn = 0;
		__takeOffHeight = 0;
		__takeOffHollow = 0;
		__ptsCutback = 0;
        __dtFloater = 0;
        __inFloater = false;
        __floaterHeight = 0;
		__dtSinceLastTrick = MAX_DELTAT_COMBO + 1; // just to be higher than MAX_DELTAT
		__inTrick = false;
		// Starting from the foam area makes the first update inside the tube area count as a fresh
		// entry.
		__oldState = YRWaveArea.FOAM_AREA;

		if (__tricksKeys != null)
		{		
			foreach (YRTrickName id in __tricksKeys)
			{
				__nbItTricks[id] = 0;
			}
		}

        if (screenGameplay != null)
        {
            UIScreenGameplay.Instance.DismissAllAlerts();
        }
        else
        {
            Debug.LogWarning("UIScreenGameplay Instance is null probably disabled in inspector");
        }

        // Clearing these restarts repeat numbering, so the next performance of any trick is scored
        // as a first.
        nbTrickPerformed.Clear();
        nbStepTrickPerformed.Clear();
	}

	/// <summary>
	/// Call each time rider riding ( context == State.RIDING ) or tube. 
	/// </summary>
	/// <param name="_dt"></param>
	/// <param name="_riderCtrl"></param>
	public void update(float _dt, YRRiderCtrl _riderCtrl)
	{
		// Total time grows on every call, whatever the state.
		__totalTime += _dt;

		// In the air, an open barrel is closed first (and scored if validated), then riding points
		// and wave time build at the calibrated per-second rate.
		if (_riderCtrl.GetState() == YRRiderState.IN_AIR)
		{
			if (__currentTube != null)
                tubeOut();
			addPts(scoreCalibration.WaveRidingPtsPerSec * _dt);

            AddWaveTime(_dt);
		}
		else if (_riderCtrl.GetState() == YRRiderState.ON_WAVE)
		{
            // On the wave, points and wave time build only away from the lip. Time at the lip
            // counts toward the restart alert instead: with the 3 s trigger, the alert shows on
            // the first frame past 3 s and is dismissed on the first frame off the lip.
            if (!_riderCtrl.IsInFrontOfTheLip())
            {
                addPts(scoreCalibration.WaveRidingPtsPerSec * _dt);

                AddWaveTime(_dt);

                // Checking for a value above zero makes the dismiss happen once, on leaving the
                // lip, rather than every frame.
                if (timeInFrontOfLip > 0.0f)
                {
                    timeInFrontOfLip = 0.0f;
                    shouldShowRestartAlert = false;
                    UIScreenGameplay.Instance.DismissRestartAlert();
                    Debug.Log("Score : Dismiss restart alert");
                }
            }
            else
            {
                timeInFrontOfLip += _dt;
                // shouldShowRestartAlert latches, so the alert shows only once per stay at the
                // lip.
                if (!shouldShowRestartAlert && timeInFrontOfLip > timeInfrontOfLipTrigger)
                {
                    shouldShowRestartAlert = true;
                    UIScreenGameplay.Instance.ShowRestartAlert();
                }
            }
			
			// cutback calculation
			if (_riderCtrl.isInCutBack())
			{
				float ptsAdd = 0f;
				// Ratio of current speed to maximum speed. At half speed, a 0.1 s frame adds 0.1 ×
				// 1000 × 0.8 × 0.5 = 40 points.
				float sizeCoef = _riderCtrl.getSpeed()/_riderCtrl.getMaxSpeed();
				// A cutback in the foam area after 5 seconds in the current state earns nothing.
				if (_riderCtrl.currentArea == YRWaveArea.FOAM_AREA && _riderCtrl.getStateAndTime() >= 5.0f)
				{
					ptsAdd = 0;
				}
				else
				{
					ptsAdd = _dt * __coefCutback * 0.8f * sizeCoef;
				}
				__ptsCutback += ptsAdd;
			}
			
			// -- tube -------------------------------------
			if (_riderCtrl.currentArea == YRWaveArea.TUBE_AREA && __oldState != YRWaveArea.TUBE_AREA)
			{
				__dtTubeIn = 0;
			}
			else if (_riderCtrl.currentArea == YRWaveArea.TUBE_AREA) // == State.BARREL
			{
				if (__currentTube != null)
				{
					__currentTube.UpdateTube(_dt, _riderCtrl);
					__dtTubeIn += _dt;
                    // A TUBE_SCORE event is queued on every frame spent in an open tube.
                    pushEvent(new YRScoreEvent(YRScoreEventType.TUBE_SCORE));

                    if (__currentTube.IsValidated())
                    {
                        // Barrel length counts toward the mission only once the tube reports
                        // itself validated.
                        mission.UpdateBarrelLength(_dt);
                    }

					if(screenGameplay != null && !_riderCtrl.isFalling())
					{
					}
                }
				else
				{
					__dtTubeIn += _dt;
                    tubeIn();
                    __currentTube.UpdateTube(_dt, _riderCtrl);
				}
			}
			else if (__currentTube != null && _riderCtrl.currentArea != YRWaveArea.TUBE_AREA && __oldState == YRWaveArea.TUBE_AREA)
			{
				tubeOut();
			}			
		}
		else if (__inFloater)
		{
		    __dtFloater += _dt;
		}

		// Other tricks calculation
		__dtSinceLastTrick += _dt;

		// Update da combo if still alive ...
		if (__currentCombo != null && !__inTrick && __dtSinceLastTrick > MAX_DELTAT_COMBO)
		{
			finishCombo();
		}
		
		// Saved last, so the next call sees this frame's area as the previous one.
		__oldState = _riderCtrl.currentArea;
	}

	public void launchAir()
	{
        // Only tells the open tube that the rider left through the foam; the in-air branch of
        // update closes the tube.
        if (__currentTube != null)
        {
            __currentTube.foamOut();
            if (AppParams.Instance.logScore) UnityEngine.Debug.Log("BARREL OUT!!");
        }
	}

    /// <summary>
    /// Must come before stopFloater; update adds floater time only while __inFloater is set.
    /// </summary>
    public void startFloater(float _waveHeight)
    {
        __dtFloater = 0;
        __inFloater = true;
        __floaterHeight = _waveHeight;
    }

    public void stopFloater()
    {
        // Floater score is the duration times PTS_FLOATER. It is recorded as a done trick and
        // announced, but it is not added to __score here.
        float ptsFloater = __dtFloater * PTS_FLOATER;
        YRTrickDone tricDone = new YRTrickDone(YRTrickName.FLOATER_SURF, ptsFloater, __dtFloater, __floaterHeight, 0, 0);
        // ArrayList.Add returns the new item's position, which the event carries as "index".
        int index = __tricksDone.Add(tricDone);
        YRScoreEvent evt = new YRScoreEvent(YRScoreEventType.TRICK_DONE);
        evt.setParam("index", index);
        pushEvent(evt);

        if (AppParams.Instance.logScore) UnityEngine.Debug.Log("FLOATER : " + ptsFloater);
               
        __dtFloater = 0;
        __inFloater = false;
    }

    /** rider IN the tube */
    protected void tubeIn()
    {
		if (AppParams.Instance.logScore) UnityEngine.Debug.Log("TUBE IN : " + Time.realtimeSinceStartup);
		// update calls this only when no tube is open, so a fresh YRTube is always created.
		__currentTube = new YRTube();
		pushEvent(new YRScoreEvent(YRScoreEventType.TUBE_IN));
    }

	/** rider OUT the tube */
	protected void tubeOut()
	{
        // Needs an open tube; each caller checks __currentTube before calling.
        if (AppParams.Instance.logScore) Debug.LogWarning("TUBE OUT : " + __currentTube.getScore());
        UITubeInfo.Instance.DisplaySuccessScoreAndHide(2f);

		// Only validated tubes are voiced, scored, stored and reported; an unvalidated tube is
		// dropped when the field is cleared below.
		if (__currentTube.IsValidated())
		{
            // Add Tube score
			if (__currentTube.getScore() >= YRVoiceOverManager.GetInstance().TUBE_OUT_AMAZING_MIN_SCORE)
			{
				YRVoiceOverManager.PlayEvent("tube_out_amazing");
			}
			else if (__currentTube.getScore() >= YRVoiceOverManager.GetInstance().TUBE_OUT_GOOD_MIN_SCORE)
			{
				YRVoiceOverManager.PlayEvent("tube_out_good");
			}
			else
			{
				YRVoiceOverManager.PlayEvent("tube_out_ok");
			}

			int index = __tubesDone.Add(__currentTube);
			// Tube points go straight into the score.
			addPts(__currentTube.getScore());
			Debug.Log(__currentTube.ToString());
			YRScoreEvent evt = new YRScoreEvent(YRScoreEventType.TUBE_OUT);
			evt.setParam("index", index);
			pushEvent(evt);
			mission.SetBarrelScore(__currentTube.getScore());

			if (__currentTube.IsClaimValidated())
			{
				mission.AddBarrelClaim();
			}

			mission.UpdateBarrelDepth(__currentTube.GetDepthForScore());
			mission.EndBarrel();
            if (run != null) run.AddTube();
            if (runLog != null) runLog.AddLogLine(__currentTube.ToString());
            if (runLog != null) runLog.AddTubeEntry(__currentTube);
		}

		// Cleared in every case, so the next frame in the tube area starts a new tube.
		__currentTube = null;
	}

    public void fall(string reason)
    {
        // Queues FALL and closes any open combo so its tricks are still recorded, then shows a
        // game-over alert. The reason "TUBE" is shown as "TOO DEEP" in red; any other reason is
        // shown as given, in orange.
        pushEvent(new YRScoreEvent(YRScoreEventType.FALL));
        if (__currentCombo != null)
        {
            finishCombo();
        }

        if (reason == "TUBE")
        {
            if (screenGameplay != null) screenGameplay.ShowActionAlert(Localization.Localize("ingame_gameover_txt_gameover"), "TOO DEEP", ColorSet.Instance.YRRed);
        }
        else
        {
            if (screenGameplay != null) screenGameplay.ShowActionAlert(Localization.Localize("ingame_gameover_txt_gameover"), reason, ColorSet.Instance.YROrange);
        }

        if (screenGameplay != null)
        {
            screenGameplay.DismissScoreAlert();
            screenGameplay.DismissTubeAlert();
        }
        if (runLog != null) runLog.AddLogLine(Localization.Localize("ingame_gameover_txt_gameover"));
        if (runLog != null) runLog.AddFallEntry();
    }

	/** rider exit wave */
	public void takeOff(float _height, float _hollow)
	{
		float chance = Random.Range(0f, 50f);
		__takeOffHeight = _height;
		__takeOffHollow = _hollow;
		// Wave time restarts from zero at each take-off.
		__waveTime = 0;

		YRScoreEvent evt = new YRScoreEvent(YRScoreEventType.TAKE_OFF);
		evt.setParam("hollow", __takeOffHollow);
		evt.setParam("height", __takeOffHeight);
		pushEvent(evt);

		// Heights are checked from the largest threshold down; below the big size no line plays.
		if (_height >= YRVoiceOverManager.GetInstance().WAVE_HUGE_MIN_SIZE)
		{
			YRVoiceOverManager.PlayEvent("wave_huge");
		}
		else if (_height >= YRVoiceOverManager.GetInstance().WAVE_BIG_MIN_SIZE)
		{
			YRVoiceOverManager.PlayEvent("wave_big");
		}
	}

	// -- utils -------------------------------------------------------------------------------
	protected void finishCombo()
	{
		// Needs an open combo. finish sums the scores of its tricks from __tricksDone into the
		// bonus before the combo is stored.
		__currentCombo.finish(__tricksDone);
		int index = __combosDone.Add(__currentCombo);
		YRScoreEvent evt = new YRScoreEvent(YRScoreEventType.COMBO_DONE);
		evt.setParam("index", index);
		pushEvent(evt);
		// Pushing the timer above the window stops the next trick from joining the combo just
		// closed.
		__dtSinceLastTrick = MAX_DELTAT_COMBO + 1;
		__currentCombo = null;
	}

	public ArrayList getCombosDone()
	{
		// Returns the live list, so callers see later additions.
		return __combosDone;
	}

	public YRCombo getComboDone(int _index)
	{
		return (YRCombo)__combosDone[_index];
	}

	public void printCombos()
	{
		if (AppParams.Instance.logScore)
		{
		    StringBuilder infos = new StringBuilder();
		    foreach (YRCombo combo in __combosDone)
		    {
			    infos.Append("\n" + combo.ToString());
		    }
		    UnityEngine.Debug.Log("Combos : " + infos.ToString());
		}
		
	}

	public void addPts(float _pts)
	{
		__score += _pts;
		// Keeps the shadow value in step so getScore's check passes.
		__score1000 = __score + 1000;
		// The same points are also forwarded to the gameplay manager's running score.
		gameplayManager.AddToCurrentScore(_pts);
	}

	public float getScore()
	{
		// Returns the score only while the shadow stays within 0.1 of score + 1000. For example,
		// score 250 with shadow 1250 returns 250, but a shadow of 1251 returns 0.
		if (__score1000 <= (__score + 1000 + 0.1f) && __score1000 >= (__score + 1000 - 0.1f))
			return __score;
		else return 0;
	}

	/// <summary>
	/// Adds and return the number of performed tricks
	/// </summary>
	/// <returns>The number of performed tricks</returns>
	/// <param name="trickName">The trick's name</param>
	public int AddPerformedTrick(YRTrickName trickName)
	{
		// The first performance stores 1, so the return value counts this performance too.
		if (!nbTrickPerformed.ContainsKey(trickName))
		{
			nbTrickPerformed.Add(trickName, 1);
		}
		else
		{
			nbTrickPerformed[trickName]++;
		}
		
		Debug.Log("Nb " + System.Enum.GetName(typeof(YRTrickName), trickName) + " performed " + nbTrickPerformed[trickName]);
		
		return nbTrickPerformed[trickName];
	}
	
	public int AddPerformedStepTrick(string stepName)
	{
		if (!nbStepTrickPerformed.ContainsKey(stepName))
		{
			nbStepTrickPerformed.Add(stepName, 1);
		}
		else
		{
			nbStepTrickPerformed[stepName]++;
		}

		Debug.Log("Nb " + stepName + " performed " + nbStepTrickPerformed[stepName]);

		return nbStepTrickPerformed[stepName];
	}

    public void ProcessTrick(YRTrick _trick)
	{
		int trickNbPerformed = AddPerformedTrick(_trick.GetIdTrick());
		// Passes the number of earlier performances: 0 the first time, 1 the second, and so on.
		_trick.ProcessScore(trickCalibration, scoreCalibration, trickNbPerformed - 1);
	}

	public void launchTrick(YRTrick _trick)
	{
		if (AppParams.Instance.logScore) UnityEngine.Debug.Log("LAUNCH : " + _trick.getScreenName());
		// A trick launched within the combo window of the last one finished joins its combo.
		_trick.isCombo = __dtSinceLastTrick <= MAX_DELTAT_COMBO;
		// Marks a trick in progress so update does not close an open combo while it runs.
		__inTrick = true;
		bool tubeCombo = __currentTube != null;
		string report = Localization.Localize(YRTrickTimingReport.GetTimingReportKey(_trick.GetTimingLimitingFactorType(),_trick.GetTimingLimitingFactorSign()));
		
		if(AppParams.Instance.logTricks)
		{
			UnityEngine.Debug.Log("Report : "+report);
		}

		int timing = (int)_trick.getTiming100();
		string moveReport = _trick.getScreenName() + " " + _trick.GetFinalClassificationName();
				
		string extraText = string.Empty;
		if (tubeCombo)
			extraText = "+Barrel bonus";

		if (screenGameplay != null)
		{
			Color trickColor = ColorSet.Instance.YRGreen;
			if (_trick.__score.finalClassification == YRTimingClassification.BAD)
			{
				trickColor = Color.red;
			}
			else if (_trick.__score.finalClassification == YRTimingClassification.GOOD)
			{
				trickColor = ColorSet.Instance.YROrange;
			}
			else
			{
				trickColor = ColorSet.Instance.YRGreen;
			}
		}

		if(AppParams.Instance.logTricks)
		{
			UnityEngine.Debug.Log("Timing : "+_trick.getTiming100().ToString());
		}
	}

	/// <summary>
	/// Return nb of it for trick in current wave
	/// </summary>
	public int getNbItTrick(YRTrickName _id)
	{
		// Returns 0 for a trick that is not in the map.
		int nbIt = 0;
		if (__nbItTricks.ContainsKey(_id))
		{
			nbIt = __nbItTricks[_id];
		}
		return nbIt;
	}

	public float getPtsForTrick(YRRiderCtrl _rider, YRTrick _trick)
	{
        if (AppParams.Instance.logScore) UnityEngine.Debug.Log("FINISH : " + _trick.getScreenName() + " " + _trick.getTiming100() + "%");
        // Finishing a trick restarts the combo timer and clears the in-trick flag that launchTrick
        // set.
        __dtSinceLastTrick = 0;
		__inTrick = false;

        // On calcul le nb de points en fonction des calibrations 
        float ptsForTrick = _trick.getNbPts(); 

		// -- repetition malus ----------------------
		__nbItTricks[_trick.GetIdTrick()] = getNbItTrick(_trick.GetIdTrick()) + 1;
		
		// if it is not the first for that trick
		ptsForTrick /= getNbItTrick(_trick.GetIdTrick());
	    
		// create and stock tricksDone
		float heightForTrick = _trick.getHeight();
		// Height is recorded only for air tricks.
		if (!_trick.isAirTrick())
		{
			heightForTrick = 0;
		}
		YRTrickDone tricDone = new YRTrickDone(_trick.GetIdTrick(), ptsForTrick, _trick.getLength(), heightForTrick, _trick.getTiming(), _trick.getRisk());
		if(AppParams.Instance.logTricks) UnityEngine.Debug.Log("Score : " + tricDone.ToString());
		// The trick's position in __tricksDone goes into the TRICK_DONE event.
		int index = __tricksDone.Add(tricDone);
		YRScoreEvent evt = new YRScoreEvent(YRScoreEventType.TRICK_DONE);
		evt.setParam("index", index);
		pushEvent(evt);

		// -- tube combo --------------------------
		bool tubeCombo = __currentTube != null;
		// The mission receives the final classification as an int, plus whether a tube is open.
		mission.AddCompleteTrick(_trick.GetIdTrick(), (int)_trick.GetFinalClassification(), tubeCombo);

        if (runLog != null) runLog.AddLogLine(_trick.ToString());
        if (runLog != null) runLog.AddTrickEntry(tricDone);

        #region Text

        bool barrelCombo = tubeCombo;
        string report = Localization.Localize(YRTrickTimingReport.GetTimingReportKey(_trick.GetTimingLimitingFactorType(), _trick.GetTimingLimitingFactorSign()));

        if (AppParams.Instance.logTricks) UnityEngine.Debug.Log("Report : " + report);

        int timing = (int)_trick.getTiming100();
        string moveReport = _trick.getScreenName() + " " + _trick.GetFinalClassificationName();

        string extraText = string.Empty;
        if (barrelCombo)
            extraText += "+Barrel Bonus ";

        if (_trick.__score.repeatMalus > 0)
			extraText += "-Repeated Trick";

        // Alert colour follows the final timing class: red for BAD, orange for GOOD, green
        // otherwise.
        Color color = ColorSet.Instance.YRGreen;
		if (_trick.__score.finalClassification == YRTimingClassification.BAD)
		{
			color = Color.red;
		}
		else if(_trick.__score.finalClassification == YRTimingClassification.GOOD)
		{
			color = ColorSet.Instance.YROrange;
		}
		else
		{
			color = ColorSet.Instance.YRGreen;
		}

        if (screenGameplay != null)
        {
            screenGameplay.ShowActionAlert(moveReport, extraText, color);
        }

        #endregion

        // Barrel bonus: with a non-negative depth coefficient, the points grow by that fraction.
        // For example, 400 points at depth 0.5 become 600, and the extra 200 goes out in a
        // TUBE_FINISH event. The YRTrickDone stored above keeps the points from before the bonus.
        if (tubeCombo)
		{
			float heightCoef = _rider.getTubeDeepness();
			if (heightCoef >= 0)
			{
				if (AppParams.Instance.logScore) UnityEngine.Debug.Log("FINISHED IN THE BARREL");
				
				float ptsBarrelBonus = ptsForTrick * heightCoef;
				ptsForTrick += ptsForTrick * heightCoef;
				YRScoreEvent evtTube = new YRScoreEvent(YRScoreEventType.TUBE_FINISH);
				evtTube.setParam("bonus", ptsBarrelBonus);
				pushEvent(evtTube);
			}
		}
		
		// switch this trick in combo state
		if (_trick.isCombo)
		{
			if (__currentCombo == null)
			{
				__currentCombo = new YRCombo(__tricksDone.Count - 2, __tricksDone.Count - 1);
			}
			else
			{
				__currentCombo.addTrick(__tricksDone.Count - 1);
			}
		}

        if (screenGameplay != null)
        {
            // The alert shows the trick's own finalScore, not the ptsForTrick value returned.
            screenGameplay.ShowScoreAlert((int)_trick.__score.finalScore, color);
        }

        // The points are returned without calling addPts, so the score itself is unchanged here.
        return ptsForTrick;
	}

	/// <summary>
	/// Return the complete set of tricks done
	/// </summary>
	/// <returns>Set of tricks</returns>
	public ArrayList getTricksDone()
	{
		return __tricksDone;
	}

	/// <summary>
	/// Return a trick at index
	/// </summary>
	/// <param name="index">Index</param>
	/// <returns>The trick</returns>
	public YRTrickDone getTrickDone(int _index)
	{
		return (YRTrickDone)__tricksDone[_index];
	}

    public void ProcessStepTrick(YRStepTrick _trick)
	{
		_trick.ProcessScore(trickCalibration, scoreCalibration);
	}

	public void ValidateStepTrick(YRStepTrick _trick, string stepName)
	{
		int numStepTrickPerformed = AddPerformedStepTrick(stepName);

		// Passes the earlier performances of this step name: 0 the first time.
		_trick.ProcessFinalStep(stepName, numStepTrickPerformed - 1);
	}

	public void CancelStepScore(YRStepTrick _trick)
	{
		_trick.Cancel();
	}

	/// <summary>
	/// This method is called when the last trick's step of a trick is reached
	/// </summary>
	/// <param name="_trick">The trick which ends</param>
	public void EndStepTrick(YRStepTrick _trick)
	{
		// A cancelled trick adds nothing and leaves __ptsCutback as it is.
		if(_trick.cancelled)
		{
			Debug.Log("Trick cancelled : "+_trick.screenName);
			return;
		}    
        // Unlike regular tricks, step-trick points go straight into the score here.
        addPts(_trick.GetFinalScore());

        if (AppParams.Instance.logScore) UnityEngine.Debug.Log(_trick.GetFinalScore());

		mission.AddStepTrick(_trick.idTrick, _trick.endStepName);

        if (screenGameplay != null)
        {
            string trickName = System.Enum.GetName(typeof(YRTrickName), _trick.idTrick);
            // The localization key is built from the lower-case enum name and the end step name.
            string moveReport = Localization.Localize("common_var_trickstep_" + trickName.ToLower() + "_" + _trick.endStepName);
            string extraText = string.Empty;

            if (_trick.stepScore.repeatMalus > 0)
                extraText += "-Repeated Trick";

            screenGameplay.ShowActionAlert(moveReport + " " + _trick.GetFinalClassificationName(), extraText, ColorSet.Instance.YROrange);
            screenGameplay.ShowScoreAlert(Mathf.FloorToInt(_trick.GetFinalScore()));
        }

        // The log line and the log entry label every step trick as a cutback.
        if (runLog != null) runLog.AddLogLine("Cutback" + " - " + _trick.GetFinalClassificationName() + " " + Mathf.FloorToInt(_trick.GetFinalScore()) + "pts");
        if (runLog != null) runLog.AddCutbackEntry(_trick.GetFinalScore());
		// Clears the cutback total after each completed step trick.
		__ptsCutback = 0;
	}

	/// <summary>
	/// Return the collection of barrels
	/// </summary>
	/// <returns>Barrels</returns>
	public ArrayList getTubesDone()
	{
		return __tubesDone;
	}

	/// <summary>
	/// Return the barrel at index
	/// </summary>
	/// <param name="_index">Index</param>
	/// <returns>The barrel</returns>
	public YRTube getTubeDone(int _index)
	{
		return (YRTube)__tubesDone[_index];
	}

	/// <summary>
	/// Return the time in the barrel
	/// </summary>
	/// <returns>The time</returns>
	public float getCurrentTubeTime()
	{
		// Counts from the frame after entry. It keeps its last value after the tube closes, until
		// the next entry resets it.
		return __dtTubeIn;
	}

	/// <summary>
	/// Return the valid barrel
	/// </summary>
	/// <returns>The barrel</returns>
	public YRTube getCurrentTube()
	{
		// null while no barrel is open.
		return __currentTube;
	}

	/// <summary>
	/// Call when user is out the wave
	/// </summary>
	public void foamOut()
	{
		if (__currentTube != null)
		{
			__currentTube.foamOut();
		}

		if (AppParams.Instance.logScore) UnityEngine.Debug.Log("FOAM OUT!!");
	}

	// -- getters -----------------------------------------------------------------------------
	public float getTotalTime()
	{
		return __totalTime;
	}

	public float getWaveTime()
	{
		return __waveTime;
	}

	public void AddWaveTime(float _dt)
	{
		__waveTime += _dt;
		if (mission != null)
		{
			mission.UpdateWaveTime(_dt);
		}
	}

	// events ----------------------------------------------------------------------------------
	public void pushEvent(YRScoreEvent _event)
	{
		__events.Enqueue(_event);
	}

	/// <summary>
	/// Return an event, null for none event
	/// </summary>
	/// <returns>The event</returns>
	public YRScoreEvent popEvent()
	{
		if (__events.Count > 0)
		{
			return (YRScoreEvent)__events.Dequeue();
		}

		return null;
	}

	/// <summary>
	/// Mtehods for debug take off string (height:hollow)
	/// </summary>
	/// <returns>result string</returns>
	public string takeOffToString()
	{
		return __takeOffHeight + ":" + __takeOffHollow;
	}
}
