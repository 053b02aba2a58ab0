/*
 * Keeps the challenges of one mission, grouped by challenge type, and routes gameplay events such
 * as wave time, barrels, claims, tricks and the final score to the challenge they should count
 * for. The list is built from a Mission's Challenge definitions, or filled later through the
 * public Add methods, and each type gets its list and its HasChallenge flag the first time one of
 * its challenges is added. For barrel length, depth and score, a challenge is chosen by
 * MatchChallenge at the start of a barrel, cached in the lastBarrel properties, then validated and
 * cleared by EndBarrel. Almost every event method ends by calling
 * gameplayManager.UpdateMissionGUI, so gameplayManager has to be assigned before events arrive.
 * Static helpers turn a Challenge definition into display text and an icon name, and hand out ids
 * from a counter shared by every instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements IYRLogabble; the rest of this class reads only its own challenge lists and the static
/// type lists below.
/// </summary>
public class YRMission : IYRLogabble{
    #region classMethods

    /// <summary>
    /// Static and shared by every YRMission. InitChallenges sets it back to 0 each time a mission
    /// is built, and GetNextChallengeId reads it and then increments it.
    /// </summary>
    private static int nextChallengeId;
    /// <summary>
    /// Filled once by the static constructor and read by IsTrickChallenge. These are the types
    /// whose challenges are matched by trick name, so lookups for them take the trick-aware path.
    /// </summary>
    private static List<YRChallengeType> trickChallengesList;
    /// <summary>
    /// Kept apart from the trick list, so IsTrickChallenge returns false for STEP_TRICK_NUMBER and
    /// only IsStepTrickChallenge reports it.
    /// </summary>
    private static List<YRChallengeType> stepTrickChallengesList;

    /// <summary>
    /// Runs once before any static or instance member is used, so IsTrickChallenge and
    /// IsStepTrickChallenge always find their lists built. The capacity of 3 only presizes the
    /// lists.
    /// </summary>
    static YRMission(){
        List<YRChallengeType> tmpTrickChallengesList = new  List<YRChallengeType>(3);
        tmpTrickChallengesList.Add (YRChallengeType.TRICK_NUMBER);
        tmpTrickChallengesList.Add (YRChallengeType.TRICK_TIMING);
        tmpTrickChallengesList.Add (YRChallengeType.TRICK_BONUS_BARREL);
        trickChallengesList = tmpTrickChallengesList;
        
        List<YRChallengeType> tmpStepTrickChallengesList = new  List<YRChallengeType>(3);
        tmpStepTrickChallengesList.Add (YRChallengeType.STEP_TRICK_NUMBER);
        stepTrickChallengesList = tmpStepTrickChallengesList;
    }

    #endregion

    #region instanceMethods

    /// <summary>
    /// Receives every UpdateMissionGUI call made from the event and validation methods. It is
    /// dereferenced without a null check.
    /// </summary>
    public GameplayManager gameplayManager { get; set; }


    /// <summary>
    /// One list per challenge type. A list is created by PrepareChallengeType when the first
    /// challenge of that type is added, and it is never removed. Event methods that use element 0
    /// rely on the first challenge added for the type. UpdateMission, ToString and Serialised walk
    /// it in dictionary enumeration order.
    /// </summary>
    public Dictionary<YRChallengeType, List<YRChallenge>> challenges{ get; private set; }
    /// <summary>
    /// Filled only by InitializeMission. Keys are 0, 1, 2 and so on in the order the loop handles
    /// the definitions, not the challenges' own idChallenge values. Challenges added through the
    /// public Add methods never appear here.
    /// </summary>
    public Dictionary<int, YRChallenge> challengeIds{ get; private set; }
    /// <summary>
    /// Running total of every deltaTime passed to UpdateWaveTime. It grows even when the mission
    /// has no WAVE_LENGTH challenge, and InitChallenges does not reset it.
    /// </summary>
    public float waveTime{ get; set; }
    /// <summary>
    /// Current barrel's length challenge. It is chosen on the first UpdateBarrelLength call of a
    /// barrel and reused until EndBarrel sets it back to null.
    /// </summary>
    public YRChallenge lastBarrelLengthChallenge{ get; set; }
    /// <summary>
    /// Current barrel's score challenge. It is set on the first SetBarrelScore call of a barrel and
    /// cleared by EndBarrel.
    /// </summary>
    public YRChallenge lastBarrelScoreChallenge{ get; set; }
    /// <summary>
    /// Current barrel's depth challenge. It is chosen by UpdateBarrelDepth and cleared by
    /// EndBarrel.
    /// </summary>
    public YRChallenge lastBarrelDepthChallenge{ get; set; }
    /// <summary>
    /// Starts as false in InitChallenges. Nothing in this class reads it.
    /// </summary>
    public bool isCompetition{ get; set; }

    /// <summary>
    /// Challenge types that already have a list in challenges. HasChallenge checks this list, and
    /// AddChallengeFlag keeps it free of duplicates.
    /// </summary>
    private List<YRChallengeType> availableChallengesList;

    /// <summary>
    /// Builds an empty mission. Challenges are then added through the public Add methods.
    /// </summary>
    public YRMission(){
        InitChallenges();
    }

    /// <summary>
    /// InitChallenges must run first, because InitializeMission writes into the dictionaries that
    /// it creates.
    /// </summary>
    public YRMission(Mission initMission){
        InitChallenges();
        InitializeMission(initMission);
    }

    /// <summary>
    /// Because nextChallengeId is static, building a new mission restarts ids from 0 for all
    /// instances, not just this one.
    /// </summary>
    private void InitChallenges(){
        nextChallengeId = 0;
        this.challenges = new Dictionary<YRChallengeType, List<YRChallenge>>();
        this.challengeIds = new Dictionary<int, YRChallenge>();
        this.availableChallengesList = new List<YRChallengeType>();
        lastBarrelLengthChallenge = null;
        lastBarrelScoreChallenge = null;
        isCompetition = false;
    }
    
    /// <summary>
    /// Turns each Challenge definition into a live YRChallenge by calling the Add method for its
    /// type. Trick and step-trick types also pass the trick name and the exit step. Each result is
    /// then recorded in challengeIds.
    /// </summary>
    private void InitializeMission(Mission initMission){
        // Asks the source mission to refresh its challenge list before m_Challenges is read.
        initMission.RefreshChallenges();
        YRChallenge tmpChallenge = null;
        int index = 0;
        foreach(Challenge challenge in initMission.m_Challenges)
        {
            switch (challenge.challengeType) {
                case YRChallengeType.WAVE_LENGTH:
                    tmpChallenge = AddWaveLengthChallenge(challenge.initialValue, challenge.thresholdValue);
                    break;
                case YRChallengeType.BARREL_NUMBER:
                    tmpChallenge = AddBarrelNumberChallenge(challenge.initialValue, challenge.thresholdValue);
                    break;
                case YRChallengeType.BARREL_LENGTH:
                    tmpChallenge = AddBarrelLengthChallenge(challenge.initialValue, challenge.thresholdValue);
                    break;
                case YRChallengeType.BARREL_SCORE:
                    tmpChallenge = AddBarrelScoreChallenge(challenge.initialValue, challenge.thresholdValue);
                    break;
                case YRChallengeType.BARREL_DEPTH:
                    tmpChallenge = AddBarrelDepthChallenge(challenge.initialValue, challenge.thresholdValue);
                    break;
                case YRChallengeType.BARREL_CLAIM:
                    tmpChallenge = AddBarrelClaimChallenge(challenge.initialValue, challenge.thresholdValue);
                    break;
                case YRChallengeType.TRICK_NUMBER:
                    tmpChallenge = AddTrickNumberChallenge(challenge.initialValue, challenge.thresholdValue, challenge.trickName);
                    break;
                case YRChallengeType.TRICK_TIMING:
                    tmpChallenge = AddTrickTimingChallenge(challenge.initialValue, challenge.thresholdValue, challenge.trickName);
                    break;
                case YRChallengeType.TRICK_BONUS_BARREL:
                    tmpChallenge = AddTrickBonusBarrelChallenge(challenge.initialValue, challenge.thresholdValue, challenge.trickName);
                    break;
                case YRChallengeType.STEP_TRICK_NUMBER:
                    tmpChallenge = AddStepTrickNumberChallenge(challenge.initialValue, challenge.thresholdValue, challenge.trickName, challenge.exitStepName);
                    break;
                case YRChallengeType.HEAT_SESSION:
                    // HEAT_SESSION ignores the definition's initial and threshold values and
                    // always starts its session number at 0.
                    tmpChallenge = AddHeatSessionChallenge(0);
                    break;
                default:
                    Debug.Log("Type de Challenge non reconnu : "+YRChallenge.GetChallengeName(challenge.challengeType));
                    break;
            } 

            // The index only advances on a non-null result, so challengeIds keys stay consecutive.
            if(tmpChallenge != null){
                this.challengeIds.Add(index, tmpChallenge);
                index++;
            }else{
                Debug.LogWarning("NULL CHALLENGE");
            }                   
        }        
    }



    /// <summary>
    /// Adds a non-trick challenge from a type and two values, discarding the created challenge.
    /// Trick types are refused with an error because no trick name is given. Challenges added this
    /// way do not go into challengeIds.
    /// </summary>
    private void AddChallenge(YRChallengeType type, float initial, float threshold){
        Debug.Log("[IS DEPREC ?] - AddChallenge");
        if(IsTrickChallenge(type)){
            Debug.LogError("This challenge is a Trick challenge, Missing trick parameter");
            return;
        }

        switch (type){
            case YRChallengeType.WAVE_LENGTH:
                AddWaveLengthChallenge(initial, threshold);
                break;
            case YRChallengeType.BARREL_NUMBER:
                AddBarrelNumberChallenge(initial, threshold);
                break;  
            case YRChallengeType.BARREL_LENGTH:
                AddBarrelLengthChallenge(initial, threshold);
                break;
            case YRChallengeType.BARREL_SCORE:
                AddBarrelScoreChallenge(initial, threshold);
                break;
            case YRChallengeType.BARREL_DEPTH:
                AddBarrelDepthChallenge(initial, threshold);
                break;
            case YRChallengeType.BARREL_CLAIM:
                AddBarrelClaimChallenge(initial, threshold);
                break;
            case YRChallengeType.HEAT_SESSION:
                AddHeatSessionChallenge(0);
                break;
            default:
                Debug.Log("Type de Challenge non reconnu : "+YRChallenge.GetChallengeName(type));
                break;
        }
    }

    /// <summary>
    /// Trick-aware overload. A non-trick type is passed on to the other overload, which ignores the
    /// trick. STEP_TRICK_NUMBER is not in the trick list, so it goes that way too and ends at its
    /// default branch.
    /// </summary>
    private void AddChallenge(YRChallengeType type, YRTrickName trick, float initial, float threshold){
        Debug.Log("[IS DEPREC ?] - AddChallenge");
        if(!IsTrickChallenge(type)){
            Debug.LogWarning("This challenge is not a Trick challenge");
            AddChallenge(type, initial, threshold);
            return;
        }

        switch (type){
            case YRChallengeType.TRICK_NUMBER:
                AddTrickNumberChallenge(initial, threshold, trick);
                break;
            case YRChallengeType.TRICK_TIMING:
                AddTrickTimingChallenge(initial, threshold, trick);
                break;
            case YRChallengeType.TRICK_BONUS_BARREL:
                AddTrickBonusBarrelChallenge(initial, threshold, trick);
                break;
            default:
                Debug.Log("Type de Challenge non reconnu : "+YRChallenge.GetChallengeName(type));
                break;
        }
    }

    /// <summary>
    /// Each Add method follows the same steps: make sure the type's list exists, construct the
    /// subclass, append it and return it. The order of appending matters, because several event
    /// methods use only element 0 of a list.
    /// </summary>
    public YRChallenge AddWaveLengthChallenge(float initValue, float threshold){
        PrepareChallengeType(YRChallengeType.WAVE_LENGTH);
        YRChallenge newChallenge = new YRWaveLengthChallenge(initValue, threshold);
        challenges[YRChallengeType.WAVE_LENGTH].Add(newChallenge);
        return newChallenge;
    }

    public YRChallenge AddBarrelNumberChallenge(float initValue, float threshold){
        PrepareChallengeType(YRChallengeType.BARREL_NUMBER);
        YRChallenge newChallenge = new YRBarrelNumberChallenge(initValue, threshold);
        challenges[YRChallengeType.BARREL_NUMBER].Add(newChallenge);
        return newChallenge;
    }

    public YRChallenge AddBarrelLengthChallenge(float initValue, float threshold){
        PrepareChallengeType(YRChallengeType.BARREL_LENGTH);
        YRChallenge newChallenge = new YRBarrelLengthChallenge(initValue, threshold);
        challenges[YRChallengeType.BARREL_LENGTH].Add(newChallenge);
        return newChallenge;
    }

    public YRChallenge AddBarrelScoreChallenge(float initValue, float threshold){
        PrepareChallengeType(YRChallengeType.BARREL_SCORE);
        YRChallenge newChallenge = new YRBarrelScoreChallenge(initValue, threshold);
        challenges[YRChallengeType.BARREL_SCORE].Add(newChallenge);
        return newChallenge;
    }

    public YRChallenge AddBarrelDepthChallenge(float initValue, float threshold){
        PrepareChallengeType(YRChallengeType.BARREL_DEPTH);
        YRChallenge newChallenge = new YRBarrelDepthChallenge(initValue, threshold);
        challenges[YRChallengeType.BARREL_DEPTH].Add(newChallenge);
        return newChallenge;
    }

    public YRChallenge AddBarrelClaimChallenge(float initValue, float threshold){
        PrepareChallengeType(YRChallengeType.BARREL_CLAIM);
        YRChallenge newChallenge = new YRBarrelClaimChallenge(initValue, threshold);
        challenges[YRChallengeType.BARREL_CLAIM].Add(newChallenge);
        return newChallenge;
    }

    public YRChallenge AddTrickNumberChallenge(float initValue, float threshold, YRTrickName trickName){
        PrepareChallengeType(YRChallengeType.TRICK_NUMBER);
        YRChallenge newChallenge = new YRTrickNumberChallenge(initValue, threshold, trickName);
        challenges[YRChallengeType.TRICK_NUMBER].Add(newChallenge);
        return newChallenge;
    }
    
    public YRChallenge AddTrickTimingChallenge(float initValue, float threshold, YRTrickName trickName){
        PrepareChallengeType(YRChallengeType.TRICK_TIMING);
        YRChallenge newChallenge = new YRTrickTimingChallenge(initValue, threshold, trickName);
        challenges[YRChallengeType.TRICK_TIMING].Add(newChallenge);
        return newChallenge;
    }

    /// <summary>
    /// exitStep is stored on the challenge. AddStepTrick compares it with the step the trick ended
    /// on.
    /// </summary>
    public YRChallenge AddStepTrickNumberChallenge(float initValue, float threshold, YRTrickName trickName, string exitStep){
        PrepareChallengeType(YRChallengeType.STEP_TRICK_NUMBER);
        YRChallenge newChallenge = new YRStepTrickNumberChallenge(initValue, threshold, trickName, exitStep);
        challenges[YRChallengeType.STEP_TRICK_NUMBER].Add(newChallenge);
        return newChallenge;
    }

    public YRChallenge AddTrickBonusBarrelChallenge(float initValue, float threshold, YRTrickName trickName){
        PrepareChallengeType(YRChallengeType.TRICK_BONUS_BARREL);
        YRChallenge newChallenge = new YRTrickBonusBarrelChallenge(initValue, threshold, trickName);
        challenges[YRChallengeType.TRICK_BONUS_BARREL].Add(newChallenge);
        return newChallenge;
    }

    /// <summary>
    /// Unlike the other Add methods, this one takes a session number instead of an initial value
    /// and a threshold.
    /// </summary>
    public YRChallenge AddHeatSessionChallenge(int numSession){
        PrepareChallengeType(YRChallengeType.HEAT_SESSION);
        YRChallenge newChallenge = new YRHeatSessionChallenge(numSession);
        challenges[YRChallengeType.HEAT_SESSION].Add(newChallenge);
        return newChallenge;
    }
    

    /// <summary>
    /// Only the first call for a type creates the list and sets the flag. Later calls do nothing,
    /// so further challenges of the same type pile up in the same list.
    /// </summary>
    protected void PrepareChallengeType(YRChallengeType type){
        if(!this.challenges.ContainsKey(type)){
            this.challenges.Add(type, new List<YRChallenge>());
            AddChallengeFlag(type);
        }
    }

    /// <summary>
    /// Stays true once any challenge of the type has been added, even after all of them reach
    /// SUCCESS, because lists and flags are never removed. Every event method checks it first so
    /// that challenges[type] never throws KeyNotFoundException.
    /// </summary>
    public bool HasChallenge(YRChallengeType type){
        return availableChallengesList.Contains(type);
    }

    private void AddChallengeFlag(YRChallengeType type){
        if(!availableChallengesList.Contains(type))
            availableChallengesList.Add(type);
    }

    /// <summary>
    /// True only for TRICK_NUMBER, TRICK_TIMING and TRICK_BONUS_BARREL.
    /// </summary>
    public static bool IsTrickChallenge(YRChallengeType type){
        return trickChallengesList.Contains(type);
    }

    public static bool IsStepTrickChallenge(YRChallengeType type){
        return stepTrickChallengesList.Contains(type);
    }

    /// <summary>
    /// Only CUTBACK_BODYBOARD has step text. Every other trick returns an empty string.
    /// </summary>
    public static string GetStepTrickInfo(YRTrickName stepTrickName){
        string res = string.Empty;
        switch(stepTrickName){
            case YRTrickName.CUTBACK_BODYBOARD:
                res = "[speed_check], [cutback_full], [cutback_reverse]";
                break;
        }
        return res;
    }

    /// <summary>
    /// Lookup for non-trick types. No id is ignored and instantSuccess is off, so a challenge whose
    /// threshold equals the value can still be chosen. It returns null for a trick type or a
    /// missing type.
    /// </summary>
    protected YRChallenge FindMostSuitableChallenge(YRChallengeType type, float valueToCompare){
        if(!HasChallenge(type)) 
            return null;
        if(IsTrickChallenge(type)){
            if(AppParams.Instance.logChallenges)
                Debug.LogError("This challenge is a Trick challenge, Missing trick parameter");
            return null;
        }
        return MatchChallenge(type, valueToCompare, YRTrickName.NONE, -1, false);
    }

    /// <summary>
    /// Like FindMostSuitableChallenge, but it skips ignoreId and turns on the strict test, so only
    /// challenges whose threshold is strictly below valueToCompare qualify.
    /// </summary>
    protected YRChallenge FindAnotherSuitableChallenge(YRChallengeType type, float valueToCompare, int ignoreId){
        if(!HasChallenge(type)) 
            return null;
        if(IsTrickChallenge(type)){
            if(AppParams.Instance.logChallenges)
                Debug.LogError("This challenge is a Trick challenge, Missing trick parameter");
            return null;
        }        
        return MatchChallenge(type, valueToCompare, YRTrickName.NONE, ignoreId, true);
    }

    /// <summary>
    /// For a type that is not a trick type, it falls back to FindAnotherSuitableChallenge with no
    /// id ignored. That fallback also turns on the strict threshold test.
    /// </summary>
    protected YRChallenge FindMostSuitableTrickChallenge(YRChallengeType type, YRTrickName trick, float valueToCompare){
        if(!HasChallenge(type))
            return null;
        if(!IsTrickChallenge(type)){
            if(AppParams.Instance.logChallenges)
                Debug.LogWarning("This challenge is not a Trick challenge");
            return FindAnotherSuitableChallenge(type, valueToCompare, -1);
        }

        return MatchChallenge(type, valueToCompare, trick, -1, false);
    }

    /// <summary>
    /// Trick version of FindAnotherSuitableChallenge. It filters on trick and skips ignoreId, and a
    /// non-trick type drops the trick filter.
    /// </summary>
    protected YRChallenge FindAnotherSuitableTrickChallenge(YRChallengeType type, float valueToCompare, YRTrickName trick, int ignoreId){
        if(!HasChallenge(type))
            return null;
        if(!IsTrickChallenge(type)){
            if(AppParams.Instance.logChallenges)
                Debug.LogWarning("This challenge is not a Trick challenge");
            return FindAnotherSuitableChallenge(type, valueToCompare, ignoreId);
        }
        return MatchChallenge(type, valueToCompare, trick, ignoreId, true);
    }

    /// <summary>
    /// Returns the unfinished challenge with the highest threshold that passes every filter, or
    /// null. Example with non-incremental thresholds 10, 20 and 30 and a value of 25: 30 fails the
    /// threshold test and 20 is picked. With instantSuccess on and a value of 20, 20 is also
    /// skipped and 10 is picked. Incremental challenges skip the threshold test, so only
    /// instantSuccess can exclude them by value.
    /// </summary>
    protected YRChallenge MatchChallenge(YRChallengeType type, float valueToCompare, YRTrickName trick, int ignoreId, bool instantSuccess){
        YRChallenge targetChallenge = null;
            float bestThreshold = -1.0f;
            // challenges[type] throws if the type was never added. Every caller in this class
            // checks HasChallenge first.
            for(int i = 0; i < challenges[type].Count; i++){
                YRChallenge challenge = challenges[type][i];

                // Ignore test
                if(ignoreId != -1 && challenge.idChallenge == ignoreId) continue;
                // State test
                if(challenge.challengeState == YRChallengeState.SUCCESS) continue;
                // Trick Name test
                if(trick != YRTrickName.NONE && challenge.trick != trick) continue;

                // threshold test
                if(!(challenge is YRIncrementalChallenge) && challenge.threshold > valueToCompare) continue;

                // instant success test
                if(instantSuccess && challenge.threshold >= valueToCompare) continue;

                // The comparison is strict, so on equal thresholds the earlier challenge in the
                // list wins. Because bestThreshold starts at -1, a challenge with a threshold of
                // -1 or less is never chosen.
                if(challenge.threshold > bestThreshold){
                    bestThreshold = challenge.threshold;
                    targetChallenge = challenge;
                }
            }
            return targetChallenge;
    }

    // GAMEPLAY UPDATE

    public void UpdateMission(){
        // Gives every challenge of every type one UpdateChallenge call, in dictionary enumeration
        // order.
        foreach(List<YRChallenge> challengesList in this.challenges.Values){
            foreach(YRChallenge challenge in challengesList){
                challenge.UpdateChallenge();
            }
        }
    }

    /// <summary>
    /// The time is added to waveTime before the HasChallenge check. Only the first WAVE_LENGTH
    /// challenge receives deltaTime, so any later ones never advance here.
    /// </summary>
    public void UpdateWaveTime(float deltaTime){
        waveTime += deltaTime;
        if(!HasChallenge(YRChallengeType.WAVE_LENGTH)) return;
        YRChallenge challenge = this.challenges[YRChallengeType.WAVE_LENGTH][0];
        challenge.UpdateValue(deltaTime);
        gameplayManager.UpdateMissionGUI(challenge);
    }

    /// <summary>
    /// Passes the score to the first HEAT_SESSION challenge only. Unlike the other event methods,
    /// it does not refresh the GUI.
    /// </summary>
    public void SetFinalScore(float score){
        if(!HasChallenge(YRChallengeType.HEAT_SESSION)) return;
        YRChallenge challenge = this.challenges[YRChallengeType.HEAT_SESSION][0];
        challenge.UpdateValue(score);
    }

    /// <summary>
    /// Counts one barrel on the first BARREL_NUMBER challenge. EndBarrel calls it, so each finished
    /// barrel counts once.
    /// </summary>
    public void AddBarrel(){
        if(!HasChallenge(YRChallengeType.BARREL_NUMBER)) return;
        YRChallenge challenge = this.challenges[YRChallengeType.BARREL_NUMBER][0];
        challenge.UpdateValue(1);
        gameplayManager.UpdateMissionGUI(challenge);
    }

    /// <summary>
    /// The first call of a barrel picks a challenge with a comparison value of 0 and caches it.
    /// Later calls reuse the cache even if that challenge has since become a poor fit. If no
    /// challenge matches, the cache stays null and the search runs again on the next call.
    /// </summary>
    public void UpdateBarrelLength(float deltaTime){
        if(!HasChallenge(YRChallengeType.BARREL_LENGTH)) return;
        YRChallenge challenge;
        if(lastBarrelLengthChallenge == null){
            challenge = FindMostSuitableChallenge(YRChallengeType.BARREL_LENGTH, 0.0f);
            lastBarrelLengthChallenge = challenge;
        }else{
            challenge = lastBarrelLengthChallenge;
        }
            
        if(challenge != null){
            challenge.UpdateValue(deltaTime);
            gameplayManager.UpdateMissionGUI(challenge);
        }
    }

    /// <summary>
    /// The depth code is both the value used to choose the challenge and the value passed to
    /// UpdateValue. After the first call of a barrel, different codes still go to the cached
    /// challenge.
    /// </summary>
    public void UpdateBarrelDepth(int depthCode){
        Debug.Log("Recieve DEEP Code : "+depthCode);
        if(!HasChallenge(YRChallengeType.BARREL_DEPTH)) return;
        YRChallenge challenge;
        if(lastBarrelDepthChallenge == null){
            challenge = FindMostSuitableChallenge(YRChallengeType.BARREL_DEPTH, depthCode);
            lastBarrelDepthChallenge = challenge;
        }else{
            challenge = lastBarrelDepthChallenge;
        }
            
        if(challenge != null){
            challenge.UpdateValue(depthCode);
            gameplayManager.UpdateMissionGUI(challenge);
        }
    }

    /// <summary>
    /// The first score of a barrel chooses and caches the challenge. Later scores in the same
    /// barrel update that same challenge.
    /// </summary>
    public void SetBarrelScore(float score){
        if(!HasChallenge(YRChallengeType.BARREL_SCORE)) return;
        YRChallenge challenge;
        if(lastBarrelScoreChallenge == null){
            challenge = FindMostSuitableChallenge(YRChallengeType.BARREL_SCORE, score);
            lastBarrelScoreChallenge = challenge;
        }else{
            challenge = lastBarrelScoreChallenge;
        }
        
        if(challenge != null){
            challenge.UpdateValue(score);
            gameplayManager.UpdateMissionGUI(challenge);
        }
    }

    /// <summary>
    /// Counts one claim on the first BARREL_CLAIM challenge.
    /// </summary>
    public void AddBarrelClaim(){
        if(!HasChallenge(YRChallengeType.BARREL_CLAIM)) return;
        YRChallenge challenge = this.challenges[YRChallengeType.BARREL_CLAIM][0];
        challenge.UpdateValue(1);
        gameplayManager.UpdateMissionGUI(challenge);
    }

    /// <summary>
    /// Counts the barrel, then checks length, depth and score in turn. For each one it validates
    /// the cached challenge, or passes its failed value to another challenge, and only then clears
    /// the cache. The clearing must come after TryToValidateAnother, because that method reads the
    /// cached challenge. After this, the next barrel selects fresh challenges.
    /// </summary>
    public void EndBarrel(){
        AddBarrel();
        if(HasChallenge(YRChallengeType.BARREL_LENGTH)){
            if(ValidateCurrentBarrelLength()){
                if(AppParams.Instance.logChallenges)
                    Debug.Log("Current Barrel length validated");                
            }else{
                if(AppParams.Instance.logChallenges)
                    Debug.Log("Current Barrel length not validated\nLooking for another challenge to validate");
                TryToValidateAnotherBarrelLengthChallenge();
            }
            lastBarrelLengthChallenge = null;
        }

        if(HasChallenge(YRChallengeType.BARREL_DEPTH)){
            if(ValidateCurrentBarrelDepth()){
                if(AppParams.Instance.logChallenges)
                    Debug.Log("Current Barrel depth validated");                
            }else{
                if(AppParams.Instance.logChallenges)
                    Debug.Log("Current Barrel depth not validated\nLooking for another challenge to validate");
                TryToValidateAnotherBarrelDepthChallenge();
            }
            lastBarrelDepthChallenge = null;
        }
        
        if(HasChallenge(YRChallengeType.BARREL_SCORE)){
            if(ValidateCurrentBarrelScore()){
                if(AppParams.Instance.logChallenges)
                    Debug.Log("Current Barrel score validated");                
            }else{
                if(AppParams.Instance.logChallenges)
                    Debug.Log("Current Barrel score not validated\nLooking for another challenge to validate");
                TryToValidateAnotherBarrelScoreChallenge();
            }
            lastBarrelScoreChallenge = null;
        }
    }

        /// <summary>
        /// Calls TempScore on the cached length challenge, refreshes the GUI, then marks it SUCCESS
        /// if IsSuccess holds. The SUCCESS state makes MatchChallenge skip it from then on. It
        /// returns false when nothing was cached.
        /// </summary>
        public bool ValidateCurrentBarrelLength(){
            bool barrelLengthFinished = false;
            if(!HasChallenge(YRChallengeType.BARREL_LENGTH)) return false;
            YRChallenge challenge = lastBarrelLengthChallenge;
            if(challenge != null){
                challenge.TempScore();
                gameplayManager.UpdateMissionGUI(challenge);
                if(challenge.IsSuccess()){
                    challenge.challengeState = YRChallengeState.SUCCESS;
                    barrelLengthFinished = true;
                }
            }
            return barrelLengthFinished;
        }

        /// <summary>
        /// Offers the failed challenge's tempFailValue to another length challenge whose threshold
        /// is strictly below it. Example: if the cached challenge has a fail value of 3 and others
        /// have thresholds 2 and 4, the one at 2 receives UpdateValue(3) and TempScore. Its state
        /// is not set to SUCCESS here.
        /// </summary>
        protected void TryToValidateAnotherBarrelLengthChallenge(){
            if(lastBarrelLengthChallenge == null) return;
            YRChallenge targetChallenge = FindAnotherSuitableChallenge(YRChallengeType.BARREL_LENGTH, lastBarrelLengthChallenge.tempFailValue ,lastBarrelLengthChallenge.idChallenge);
            if(targetChallenge != null){
                targetChallenge.UpdateValue(lastBarrelLengthChallenge.tempFailValue);
                targetChallenge.TempScore();
                gameplayManager.UpdateMissionGUI(targetChallenge);
            }
        }

        /// <summary>
        /// Same steps as ValidateCurrentBarrelLength, applied to the cached depth challenge.
        /// </summary>
        public bool ValidateCurrentBarrelDepth(){
            bool barrelDepthFinished = false;
            if(!HasChallenge(YRChallengeType.BARREL_DEPTH)) return false;
            YRChallenge challenge = lastBarrelDepthChallenge;
            if(challenge != null){
                challenge.TempScore();
                gameplayManager.UpdateMissionGUI(challenge);
                if(challenge.IsSuccess()){
                    challenge.challengeState = YRChallengeState.SUCCESS;
                    barrelDepthFinished = true;
                }
            }
            return barrelDepthFinished;
        }

        /// <summary>
        /// Passes the depth challenge's tempFailValue on to the highest other depth challenge whose
        /// threshold is strictly below it, skipping the failed one by id.
        /// </summary>
        protected void TryToValidateAnotherBarrelDepthChallenge(){
            if(lastBarrelDepthChallenge == null) return;
            YRChallenge targetChallenge = FindAnotherSuitableChallenge(YRChallengeType.BARREL_DEPTH, lastBarrelDepthChallenge.tempFailValue ,lastBarrelDepthChallenge.idChallenge);
            if(targetChallenge != null){
                targetChallenge.UpdateValue(lastBarrelDepthChallenge.tempFailValue);
                targetChallenge.TempScore();
                gameplayManager.UpdateMissionGUI(targetChallenge);
            }
        }

        /// <summary>
        /// Same steps as ValidateCurrentBarrelLength, applied to the cached score challenge.
        /// </summary>
        public bool ValidateCurrentBarrelScore(){
            bool barrelScoreFinished = false;
            if(!HasChallenge(YRChallengeType.BARREL_SCORE)) return false;
            YRChallenge challenge = lastBarrelScoreChallenge;
            if(challenge != null){
                challenge.TempScore();
                gameplayManager.UpdateMissionGUI(challenge);
                if(challenge.IsSuccess()){
                    challenge.challengeState = YRChallengeState.SUCCESS;
                    barrelScoreFinished = true;
                }
            }
            return barrelScoreFinished;
        }

        /// <summary>
        /// Passes the barrel score's tempFailValue on to another score challenge with a lower
        /// threshold, skipping the one that just failed.
        /// </summary>
        protected void TryToValidateAnotherBarrelScoreChallenge(){
            if(lastBarrelScoreChallenge == null) return;
            YRChallenge targetChallenge = FindAnotherSuitableChallenge(YRChallengeType.BARREL_SCORE, lastBarrelScoreChallenge.tempFailValue ,lastBarrelScoreChallenge.idChallenge);
            if(targetChallenge != null){
                targetChallenge.UpdateValue(lastBarrelScoreChallenge.tempFailValue);
                targetChallenge.TempScore();
                gameplayManager.UpdateMissionGUI(targetChallenge);
            }
        }

    /// <summary>
    /// Adds 1 only to the first TRICK_NUMBER challenge whose trick matches. The break means that a
    /// second challenge for the same trick never counts while the first one is in the list, even
    /// after it succeeds.
    /// </summary>
    public void AddTrick(YRTrickName trick){
        if(!HasChallenge(YRChallengeType.TRICK_NUMBER)) return;
        bool trickValidated = false;
        foreach(YRChallenge challenge in challenges[YRChallengeType.TRICK_NUMBER]){
            Debug.Log("trick : "+challenge.trick);
            if(challenge.trick == trick){
                challenge.UpdateValue(1);
                gameplayManager.UpdateMissionGUI(challenge);
                trickValidated = true;
                break;
            }
        }
        if(!trickValidated)
            Debug.LogWarning("No "+Enum.GetName(typeof(YRTrickName), trick)+" trick in TRICK_NUMBER challenge");        
    }

    /// <summary>
    /// The timing is used both to choose the challenge, by trick and highest threshold not above
    /// the timing for non-incremental challenges, and as the value given to it.
    /// </summary>
    public void SetTrickTiming(YRTrickName trick, float timing){
        if(!HasChallenge(YRChallengeType.TRICK_TIMING)) return;
        YRChallenge targetChallenge = FindMostSuitableTrickChallenge(YRChallengeType.TRICK_TIMING, trick, timing);
        if(targetChallenge != null){
            targetChallenge.UpdateValue(timing);
            gameplayManager.UpdateMissionGUI(targetChallenge);
        }else{
            Debug.LogWarning("No "+Enum.GetName(typeof(YRTrickName), trick)+" trick in TRICK_TIMING challenge");
        }
    }

    public void SetTrickTiming(YRTrickName trick, YRTimingClassification timingClassification){
        if(!HasChallenge(YRChallengeType.TRICK_TIMING)) return;
        // The classification's numeric enum value goes through the same float-based matching as a
        // measured timing.
        int timing = (int)timingClassification;
        YRChallenge targetChallenge = FindMostSuitableTrickChallenge(YRChallengeType.TRICK_TIMING, trick, timing);
        if(targetChallenge != null){
            targetChallenge.UpdateValue(timing);
            gameplayManager.UpdateMissionGUI(targetChallenge);
        }else{
            Debug.LogWarning("No "+Enum.GetName(typeof(YRTrickName), trick)+" trick in TRICK_TIMING challenge");
        }
    }

    /// <summary>
    /// Adds 1 to the first TRICK_BONUS_BARREL challenge for this trick, just as AddTrick does for
    /// TRICK_NUMBER.
    /// </summary>
    public void AddTrickBonusBarrel(YRTrickName trick){
        if(!HasChallenge(YRChallengeType.TRICK_BONUS_BARREL)) return;
        bool trickValidated = false;
        foreach(YRChallenge challenge in challenges[YRChallengeType.TRICK_BONUS_BARREL]){
            Debug.Log("trick : "+challenge.trick);
            if(challenge.trick == trick){
                challenge.UpdateValue(1);
                gameplayManager.UpdateMissionGUI(challenge);
                trickValidated = true;
                break;
            }
        }
        if(!trickValidated)
            Debug.LogWarning("No "+Enum.GetName(typeof(YRTrickName), trick)+" trick in TRICK_BONUS_BARREL challenge");        
    }

    /// <summary>
    /// Feeds one trick to all three trick challenge types in turn. Each step returns quietly when
    /// its type is absent, and the bonus only counts when the trick ended the barrel.
    /// </summary>
    public void AddCompleteTrick(YRTrickName trick, float timing, bool barrelFinish){
        AddTrick(trick);
        SetTrickTiming(trick, timing);
        if(barrelFinish)
            AddTrickBonusBarrel(trick);
    }

    /// <summary>
    /// Counts the first STEP_TRICK_NUMBER challenge whose trick matches and whose step is either
    /// equal to endStep or null or empty. A challenge with no step therefore accepts any end step.
    /// </summary>
    public void AddStepTrick(YRTrickName trickName, string endStep){
        if(!HasChallenge(YRChallengeType.STEP_TRICK_NUMBER)) return;
        bool trickValided = false;
        foreach(YRChallenge challenge in challenges[YRChallengeType.STEP_TRICK_NUMBER]){
            Debug.Log("step trick : "+challenge.trick+", end step : "+endStep);
            if(challenge.trick == trickName){
                if(challenge.stepName == endStep || string.IsNullOrEmpty(challenge.stepName)){
                    challenge.UpdateValue(1);
                    gameplayManager.UpdateMissionGUI(challenge);
                    trickValided = true;
                    break;
                }
            }
        }
        if(!trickValided)
            Debug.LogWarning("No "+Enum.GetName(typeof(YRTrickName), trickName)+" trick in STEP_TRICK_NUMBER challenge");        
    }

    // STATIC HELPER

    public static string GetChallengeValueForInterface(Challenge challenge){
        string valueToDisplay = string.Empty;

        // Works on a Challenge definition rather than a live YRChallenge, and formats its
        // threshold with the matching subclass's static helper. Trick types also pass the trick's
        // name, and step tricks also pass the trick and the exit step. A type not listed gives
        // "UNKNOWN CHALLENGE".
        switch (challenge.challengeType){
            case YRChallengeType.WAVE_LENGTH:
                valueToDisplay = YRWaveLengthChallenge.ToStringForInterface(challenge.thresholdValue);
                break;
            case YRChallengeType.BARREL_LENGTH:
                valueToDisplay = YRBarrelLengthChallenge.ToStringForInterface(challenge.thresholdValue);
                break;
            case YRChallengeType.BARREL_NUMBER:
                valueToDisplay = YRBarrelNumberChallenge.ToStringForInterface(challenge.thresholdValue);
                break;
            case YRChallengeType.BARREL_SCORE:
                valueToDisplay = YRBarrelScoreChallenge.ToStringForInterface(challenge.thresholdValue);
                break;
            case YRChallengeType.BARREL_DEPTH:
                valueToDisplay = YRBarrelDepthChallenge.ToStringForInterface(challenge.thresholdValue);
                break;
            case YRChallengeType.BARREL_CLAIM:
                valueToDisplay = YRBarrelClaimChallenge.ToStringForInterface(challenge.thresholdValue);
                break;
            
            case YRChallengeType.TRICK_NUMBER:
                valueToDisplay = YRTrickNumberChallenge.ToStringForInterface(challenge.thresholdValue, YRChallenge.GetTrickName(challenge.trickName));
                break;
            case YRChallengeType.TRICK_TIMING:
                valueToDisplay = YRTrickTimingChallenge.ToStringForInterface(challenge.thresholdValue, YRChallenge.GetTrickName(challenge.trickName));
                break;
            case YRChallengeType.TRICK_BONUS_BARREL:
                valueToDisplay = YRTrickBonusBarrelChallenge.ToStringForInterface(challenge.thresholdValue, YRChallenge.GetTrickName(challenge.trickName));
                break;


            case YRChallengeType.STEP_TRICK_NUMBER:
                valueToDisplay = YRStepTrickNumberChallenge.ToStringForInterface(challenge.thresholdValue, YRChallenge.GetTrickName(challenge.trickName), challenge.trickName, challenge.exitStepName);
                break;

            case YRChallengeType.HEAT_SESSION:
                valueToDisplay = YRHeatSessionChallenge.ToStringForInterface();
                break;

            default:
                valueToDisplay = "UNKNOWN CHALLENGE";
                break;
        }

        return valueToDisplay;
    }

    /// <summary>
    /// Unknown types fall back to the "wave-score" icon.
    /// </summary>
    public static string GetChallengeIconName(Challenge challenge){
        string iconeName = string.Empty;
        // BARREL_NUMBER, TRICK_NUMBER, TRICK_BONUS_BARREL and STEP_TRICK_NUMBER pass the threshold
        // to their icon helper. The other types call a helper with no arguments.
        switch (challenge.challengeType) {
            case YRChallengeType.WAVE_LENGTH:
                iconeName = YRWaveLengthChallenge.GetIconeName();
                break;
            case YRChallengeType.BARREL_LENGTH:
                iconeName = YRBarrelLengthChallenge.GetIconeName();
                break;
            case YRChallengeType.BARREL_NUMBER:
                iconeName = YRBarrelNumberChallenge.GetIconeName(challenge.thresholdValue);
                break;
            case YRChallengeType.BARREL_SCORE:
                iconeName = YRBarrelScoreChallenge.GetIconeName();
                break;
            case YRChallengeType.BARREL_DEPTH:
                iconeName = YRBarrelDepthChallenge.GetIconeName();
                break;
            case YRChallengeType.BARREL_CLAIM:
                iconeName = YRBarrelClaimChallenge.GetIconeName();
                break;
            
            case YRChallengeType.TRICK_NUMBER:
                iconeName = YRTrickNumberChallenge.GetIconeName(challenge.thresholdValue);
                break;
            case YRChallengeType.TRICK_TIMING:
                iconeName = YRTrickTimingChallenge.GetIconeName();
                break;
            case YRChallengeType.TRICK_BONUS_BARREL:
                iconeName = YRTrickBonusBarrelChallenge.GetIconeName(challenge.thresholdValue);
                break;

            case YRChallengeType.STEP_TRICK_NUMBER:
                iconeName = YRStepTrickNumberChallenge.GetIconeName(challenge.thresholdValue);
                break;
            case YRChallengeType.HEAT_SESSION:
                iconeName = YRHeatSessionChallenge.GetIconeName();
                break;
            default:
                iconeName = "wave-score";
                Debug.LogWarning("Unknown Challenge");
                break;
        }
        return iconeName;
    }

    /// <summary>
    /// Passes the integer timing straight to YRTimingClassificationUtil for its text.
    /// </summary>
    public static string ComputeTimingName(int timing){
        return YRTimingClassificationUtil.convertYRTimingClassificationToText(timing);
    }

    /// <summary>
    /// Returns the current value, then increments it, so calls after a reset give 0, 1, 2 and so
    /// on. The counter is shared by every instance.
    /// </summary>
    public static int GetNextChallengeId(){
        int result = nextChallengeId;
        nextChallengeId++;
        return result;
    }



    /// <summary>
    /// Starts with a header, then adds one line per challenge from ToStringForGameplay, grouped by
    /// type in dictionary order.
    /// </summary>
    public override string ToString(){
        string result = "Challenges : ";
        foreach(List<YRChallenge> yrChallenges in challenges.Values){
            foreach(YRChallenge challenge in yrChallenges){
                result += "\n"+ challenge.ToStringForGameplay();
            }
        }
        return result;
    }

    /// <summary>
    /// Keys run Challenge_1, Challenge_2 and so on across all types, starting at 1, and each value
    /// is the challenge's ToString.
    /// </summary>
    public Dictionary<String, String> Serialised(){
        Dictionary<String, String> serialised = new Dictionary<String, String>();
        int i = 1;
        foreach(List<YRChallenge> yrChallenges in challenges.Values){
            foreach(YRChallenge challenge in yrChallenges){
                serialised.Add("Challenge_" + i, challenge.ToString());
                i++;
            }
        }
        return serialised;
    }

    #endregion
}
