/*
 * Simulates one rider on a breaking wave. Each update call moves the rider according to
 * currentState (paddling, take-off, on the wave, floater or in the air), checks for state changes,
 * resamples the wave columns at the new x, applies balance gains and losses, advances any running
 * trick, moves the spray and trail particles, and finally pushes rotations and poses to the
 * display. Input methods such as GoOnWave, speedUp, slowDown, goUp, goDown, CutBack, StopCutBack,
 * launchTrick and startFloater only change speed, rotationY, flags or the state. The next update
 * then consumes those changes, and most input methods are ignored while __keysLocked is set. The
 * wave controller is assigned only by reset, which then calls initRider, so reset must run before
 * the first update. Subclasses fill __params and __skillsParams through initParams and
 * initSkillsParams, and setSkills and setTricks derive further entries from them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YRRiderCtrl
{
    /// <summary>
    /// Spray ranges for the jump spray emitted in UpdateOnWaveState. Each MIN/MAX pair is lerped by
    /// speed / speed_max, so a rider at half of speed_max gets a Y scale of 2 and a power of 125.
    /// JUMP_SPEED_X_MAX and JUMP_SPEED_Z_MIN have no initializer and therefore start at 0.
    /// </summary>
    public static float JUMP_SPEED_X_MIN = 0f;
    public static float JUMP_SPEED_X_MAX;
    public static float JUMP_SPEED_Z_MIN;

    /// <summary>
    /// Prefix for the log lines written by the virtual take-off hooks.
    /// </summary>
    private static string TAG = "YRRiderCtrl - ";

    public static float JUMP_SPEED_Z_MAX = 5f;
    public static float JUMP_SPEED_Y_MIN = 1f;
    public static float JUMP_SPEED_Y_MAX = 3f;

    public static float JUMP_POWER_MIN = 100f;
    public static float JUMP_POWER_MAX = 150f;

    /// <summary>
    /// Start time, end time, power and duration handed to __gerbesManager.start by leaveWave. The
    /// FALL_ values below are passed to the same method by fall, in the same argument order.
    /// </summary>
    public static float LEAVE_WAVE_START_TIME = 0.33f;
    public static float LEAVE_WAVE_END_TIME = 0.7f;
    public static float LEAVE_WAVE_TIME = 0.6f;
    public static float LEAVE_WAVE_PARTICLE_POWER = 250f;

    public static float FALL_END_TIME = 0.5f;
    /// <summary>
    /// Evaluates to 0, because its first factor is 0f / 100f.
    /// </summary>
    public static float FALL_START_TIME = (0f / 100f) * 50f * 0.001f;
    public static float FALL_TIME = 0.6f;
    public static float FALL_POWER = 150f;

    /// <summary>
    /// Height lost per second while the rider is blocked above zFinTube in UpdateOnWavePosition. At
    /// 2.5 and a 0.02 s frame the rider drops 0.05 per frame, and never goes past zFinTube.
    /// </summary>
    public static float PAS_SLIDE = 2.5f;

    /// <summary>
    /// Margin kept from each side of the wave model. updateBalance zeroes balance, and so forces a
    /// fall, once x is at or below X_MIN or at or above width - X_MIN.
    /// </summary>
    public static float X_MIN = 10f;

    /// <summary>
    /// Degrees per second for the return rotation in StopCutBackFinishingCutBack; the reverse
    /// finish turns at twice this rate. It also places __limitCutBackAngle 0.2 s of rotation before
    /// the destination, which is 40 degrees. DELTA_LAUNCH_END_CUTBACK is read only by the
    /// single-argument CutBack.
    /// </summary>
    public static float ROTATION_SPEED_FINISHING_CUT_BACK = 200f;
    public static float DELTA_LAUNCH_END_CUTBACK = 30f;

    /// <summary>
    /// IsTakeOffLate reports a late take-off only when both hold: the current column's hollow is at
    /// least 4 and its stateAndTime is at least 2.85.
    /// </summary>
    public static float LATE_TAKE_OFF_MIN_HOLLOW = 4f;
    public static float LATE_TAKE_OFF_MIN_STATEANDTIME = 2.85f;

    /// <summary>
    /// RECEP_NB_PARTICULES is the amount handed to the landing spray emitter in UpdateInAirState.
    /// </summary>
    public static float RECEP_NB_PARTICULES = 300f;
    public static float CUTBACK_NB_PARTICULES = 250f;
    public static float TRICKS_NB_PARTICULES = 250f;

    // MANAGERS PROTECTED
    protected YRWaveCtrl __waveCtrl;
    /// <summary>
    /// Created by the subclass in createRiderDisplay while the constructor runs. initRider already
    /// uses its animCtrl, and nearly every other method reads it, so the override has to assign it.
    /// </summary>
    protected YRRiderDisplay __riderDisplay;
    /// <summary>
    /// Assigned only through setScoreMgr. Take-off, tricks, airs, floaters, falls and cutbacks all
    /// report to it, so it has to be set before the first GoOnWave.
    /// </summary>
    protected YRScoreManager __scoreManager;
    protected YRCameraCtrl __cameraCtrl;

    private YRStepTrickScoreConfig stepTrickScoreConfig;

    /// <summary>
    /// Static, so the value is shared by every rider instance. The four spray managers are created
    /// only if it is true when the constructor runs, and every use of them is guarded by the same
    /// flag.
    /// </summary>
    public static bool GERBES_ACTIVEES = true;

    /// <summary>
    /// Snapshots of layer 0 of cutbackFSM taken by UpdateCutbackFSM; the last* pair keeps the
    /// values from the previous call.
    /// </summary>
    private AnimatorStateInfo currentCutbackStateInfo;
    private AnimatorTransitionInfo currentCutbackTransitionInfo;
    private AnimatorStateInfo lastCutbackStateInfo;
    private AnimatorTransitionInfo lastCutbackTransitionInfo;
    /// <summary>
    /// Animator from YRRiderFSMStates, fetched in InitFSMs and used as a state machine for the
    /// cutback. The code writes its bools and triggers and reads the current state name back.
    /// </summary>
    protected Animator cutbackFSM;
    /// <summary>
    /// Outcome name passed to ValidateStepTrick. A release after the speed check sets it to
    /// cutback_full or speed_check; any other release leaves the previous value, which starts
    /// empty.
    /// </summary>
    private string cutbackFinalState = string.Empty;

    // GLOBAL CONFIGS
    private TakeOffGlobalConfigs takeOffConfigs;
    /// <summary>
    /// References taken from GlobalConfigs.Instance at the end of the constructor. Take-off
    /// thresholds, braking loss, cutback angles and rotation speeds, and the air-trick height limit
    /// are read from them.
    /// </summary>
    private GlisseGlobalConfigs glisseConfigs;
    private CutbackGlobalConfigs cutbackConfigs;
    private TricksGlobalConfigs tricksConfigs;
    private StepTrickScoreGlobalConfigs stepTrickScoreConfigs;

    // DATAS
    protected bool __paused = true;
    /// <summary>
    /// Returned by update. It is true until initRider clears it, and becomes true again on any fall
    /// or leaveWave.
    /// </summary>
    protected bool __stopPlaying = true;
    protected float __x;
    private float __y;
    private float __z;
    /// <summary>
    /// Signed advance along x per second, written by each position update and exposed through
    /// getSignedXSpeed.
    /// </summary>
    protected float __speedX = 0f;
    /// <summary>
    /// Speed to apply once a trick resolves. launchTrick computes it, and UpdateInAirState copies
    /// it into speed at landing for tricks done in the air.
    /// </summary>
    protected float __futureSpeed = 0f;
    /// <summary>
    /// Set once by fall, recepFall or leaveWave, and only cleared by initRider. It guards against a
    /// second crash and drives the speed decay during the crash animation.
    /// </summary>
    protected bool __falling = false;

    /// <summary>
    /// Balance on a 0 to 100 scale; getBalance divides it by 100. A value at or below 0 after
    /// updateBalance triggers a fall.
    /// </summary>
    public float __balance;
    /// <summary>
    /// Balance predicted after an air trick or cutback. A value under 5 commits the trick as a
    /// fall, and UpdateInAirState applies the value at landing.
    /// </summary>
    protected float __futureBalance = 0f;
    protected bool __isSlowingDown = false;
    protected bool __isSpeedingUp = false;
    protected bool __isGoingUp = false;
    protected bool __isGoingDown = false;
    protected bool __isPreTakeOff = false;
    /// <summary>
    /// While set, UpdateOnWavePosition keeps turning the rider through goUpTakeOff until the
    /// heading passes the take-off threshold, which clears it. goUp, goDown and goNeutral are
    /// ignored meanwhile, and tricks and tube position are refused.
    /// </summary>
    protected bool __isTakeOff = false;
    protected bool __isBottomTakeOff = false;
    protected bool __isLateTakeOff = false;
    protected bool __isInTubePos = false;
    /// <summary>
    /// Makes the end-of-trick pose blend in updateTrick run only once per trick; finishTrick clears
    /// it.
    /// </summary>
    protected bool __finishingTrick = false;
    private YRQuadFace3D __currentFace = null;
    /// <summary>
    /// The two neighbouring wave columns filled by __waveCtrl.getColomnsData; __currentColomnData
    /// is interpolated between them at the rider's x.
    /// </summary>
    protected YRColomnData[] __columnsData;
    protected YRColomnData __currentColomnData;
    protected YRWaveMeshCtrl __waveMesh;
    protected Dictionary<YRTrickName, YRTrick> __tricks;

    /// <summary>
    /// The trick launched and not yet finished. An air trick stays here until landing, so that
    /// UpdateInAirState can apply its predicted speed, balance and fall flags.
    /// </summary>
    protected YRTrick __currentTrick;
    /// <summary>
    /// Flight state created when leaving the lip or a floater and cleared at landing. Code that
    /// reads it checks for IN_AIR first.
    /// </summary>
    protected YRAir __currentAir;

    // State variables
    protected bool __keysLocked = false;

    /// <summary>
    /// Set when a cutback is released after the back angle was reached. UpdateDisplayOnWave then
    /// keeps rotating toward __destRotCutBack and clears it on arrival.
    /// </summary>
    protected bool __finishingCutBack2 = false;

    /// <summary>
    /// Marks that the vertical angle was passed in the current cutback, so the vertical transition
    /// fires only once. StopCutBackInCutback clears it.
    /// </summary>
    protected bool __cutBack2ndPart = false;
    /// <summary>
    /// Records that the return rotation has come within 40 degrees of its destination, or that the
    /// release happened past the vertical.
    /// </summary>
    protected bool __cutBackLimitPassed = false;

    /// <summary>
    /// True from touchdown until the landing heading blend in UpdateDisplayOnWave has run for
    /// __recepLength; it also blocks the normal pose blending.
    /// </summary>
    protected bool __landing = false;

    /// <summary>
    /// Target heading of the cutback return, and the sense of rotation (+1 or -1). The sense is -1
    /// while carving from a right heading and +1 from a left one, and StopCutBackInCutback flips it
    /// on release.
    /// </summary>
    protected float __destRotCutBack;
    protected float __sensRotCutBack;

    /// <summary>
    /// Elapsed time and length of the landing and take-off heading blends. GoOnWave sets
    /// __takeOffLength to 0.5 for a normal take-off.
    /// </summary>
    protected float __dtRecep;
    protected float __recepLength;
    protected float __dtTakeOff;
    protected float __takeOffLength;

    /// <summary>
    /// Realtime of the last take-off, or -1 before one, in which case getTravelingCoef returns 0.
    /// </summary>
    protected float __takeOffTime = -1f;

    /// <summary>
    /// Only used in the speed energy update of UpdateOnWavePosition.
    /// </summary>
    protected float GRAVITY = 9.81f;

    protected YRTrail __trail;
    /// <summary>
    /// Crash animation chosen by FindWaveCrashAnim or FindAirCrashAnim just before each Crash call.
    /// </summary>
    public YRCrashType crashType = YRCrashType.DEFAULT_CRASH;

    // RIDER DATAS
    public float x
    {
        get { return __x; }
        set { __x = value; }
    }

    public float y
    {
        get { return __y; }
        set { __y = value; }
    }

    public float z
    {
        get { return __z; }
        set { __z = value; }
    }

    public float rotationX { get; set; }

    /// <summary>
    /// Angles in degrees. rotationY is the heading: its base is 90 when isGoingLeft is false and
    /// 270 when it is true. changeRotation defines which side of the base counts as up and which as
    /// down.
    /// </summary>
    public float rotationY { get; set; }

    public float rotationZ { get; set; }

    /// <summary>
    /// fall and leaveWave copy speed here; while falling, UpdateOnWavePosition sets speed to this
    /// value times 1 - getFallCoef.
    /// </summary>
    protected float __speedBeforeFall = 0f; // SAVE THE SPEED IF IT FALLS
    /// <summary>
    /// Speed along the face. Most paths keep it at 1 or more, and on the wave it is clamped to at
    /// most speed_max.
    /// </summary>
    public float speed { get; set; }

    public YRRiderState currentState { get; protected set; }

    /// <summary>
    /// Zone of the wave under the rider. UpdateOnWaveState reclassifies it each on-wave frame; lip
    /// blocking and landings force it to FOAM_AREA.
    /// </summary>
    public YRWaveArea currentArea { get; protected set; }

    public YRQuadFace3D currentFace
    {
        get { return __currentFace; }
        protected set { __currentFace = value; }
    }

    /// <summary>
    /// Reports the tube-position flag.
    /// </summary>
    public bool IsClaiming
    {
        get { return __isInTubePos; }
    }

    /// <summary>
    /// In this class only GoOnWave writes it: a direction of 1 sets it and any other value clears
    /// it.
    /// </summary>
    public bool isGoingLeft { get; protected set; }

    /// <summary>
    /// Simple flag to know if the rider is facing left, only set when going right or left, not when cutbacking, airing or doing a trick
    /// </summary>
    public bool isGoingLeftCamera { get; protected set; }

    public bool isFinishingCutBack { get; protected set; }

    /// <summary>
    /// Set by launchTrick for a wave trick whose relative end rotation exceeds 46 degrees. It skips
    /// the end-of-trick pose blend, makes the display slide the heading, and is cleared by
    /// finishTrick.
    /// </summary>
    protected bool inSwitchingTrick { get; set; }

    /// <summary>
    /// The scored cutback created by InitCutback and resolved through the score manager when the
    /// cutback return ends.
    /// </summary>
    public YRStepTrick currentStepTrick;

    /// <summary>
    /// Progress markers for the current cutback, set as the heading passes the top, vertical,
    /// speed-check, full and back angles in CutbackRight and CutbackLeft, and cleared on release.
    /// cutbackReverseNeeded is set by ReleaseCutBack(true) after the vertical; it selects the
    /// reverse finish and flattens the roll.
    /// </summary>
    public bool cutbackTopReached;
    public bool cutbackVerticalReached;
    public bool cutbackBackReached;
    public bool cutbackReverseNeeded = false;
    public bool cutbackSpeedCheckReached;
    public bool cutbackFullReached;

    private float timeEmitter = 0;

    // SKILL RESIDUS
    protected Dictionary<string, float> __skills;
    /// <summary>
    /// Per-skill endpoint values, with keys ending in _0 and _100, filled by initSkillsParams;
    /// setSkills blends them into __params.
    /// </summary>
    protected Dictionary<string, float> __skillsParams;
    /// <summary>
    /// Booster percentages read by setSkills, with a default set when GameplayManager has none.
    /// BOOST_TRICK and BOOST_TUBE reduce losses by that percentage.
    /// </summary>
    protected YRGameplayBoosters gameplayBoosters;

    // PARAMS
    protected Dictionary<string, float> __params;

    // Rider Datas
    protected bool __inCutBack = false;
    /// <summary>
    /// Set by releaseKeysLockSpe. While it is set, UpdateDisplayOnWave shows the raw heading and
    /// the glisse pose.
    /// </summary>
    protected bool __toutdroit = false;
    protected float __rotationYFloater = 0;
    /// <summary>
    /// Seconds of continuous braking, reset when braking starts; used to fire the wave_stall voice
    /// once per braking.
    /// </summary>
    protected float __slowingDownTime = 0f;
    /// <summary>
    /// Frame time saved by updatePosition for UpdateOnWaveState, which has no dt parameter of its
    /// own.
    /// </summary>
    protected float __dt = 0f;
    /// <summary>
    /// Spray managers for falls, leaving the wave and wave tricks. The cutback, landing and jump
    /// managers below are created in the constructor, while this one comes from the
    /// createGerbesManager override.
    /// </summary>
    protected YRGerbesManager __gerbesManager;

    protected YRCutbackGerbesManager __cutbackGerbesManager;
    protected YRParticleManager __recepGerbesManager;
    protected YRParticleManager __jumpGerbesManager;

    public delegate void UseTrickBooster();

    /// <summary>
    /// Static events, so subscribers hear from every rider instance. The trick event fires whenever
    /// a trick or scored cutback is launched with BOOST_TRICK above 0; the tube event fires on each
    /// updateBalance frame in the tube area with BOOST_TUBE above 0.
    /// </summary>
    public static event UseTrickBooster OnUseTrickBooster;

    public delegate void UseTubeBooster();

    public static event UseTubeBooster OnUseTubeBooster;

    /// <summary>
    /// Legacy ParticleEmitter found by its scene path in the constructor. Its automatic emission is
    /// switched off, because EmitNewTrailParticles emits by hand.
    /// </summary>
    public ParticleEmitter lightTrail;

    /// <summary>
    /// The virtual hooks createRiderDisplay, initParams, initSkillsParams and createGerbesManager
    /// run here, before any subclass constructor body. Overrides can therefore rely only on base
    /// fields and on their own field initializers. __waveCtrl and __scoreManager are not set here;
    /// reset and setScoreMgr supply them later.
    /// </summary>
    public YRRiderCtrl(YRCameraCtrl _cameraCtrl)
    {
        // STEP TRICKS
        stepTrickScoreConfigs = GlobalConfigs.Instance.stepTrickScoreConfigs;

        createRiderDisplay();

        __cameraCtrl = _cameraCtrl;

        __columnsData = new YRColomnData[2];
        __columnsData[0] = new YRColomnData();
        __columnsData[1] = new YRColomnData();
        __currentColomnData = new YRColomnData();

        __skills = new Dictionary<string, float>();
        // Gives take_off a value before setSkills replaces the whole dictionary.
        __skills.Add("take_off", 100);

        initParams();
        initSkillsParams();

        if (GERBES_ACTIVEES)
        {
            createGerbesManager();
            // Emitters are looked up by scene name with GameObject.Find, which returns null when
            // no object has that name.
            __cutbackGerbesManager = new YRCutbackGerbesManager(GameObject.Find("CutbackEmitter"), 15, 2f);
            __recepGerbesManager = new YRParticleManager(GameObject.Find("RecepEmitter"), 4, 2f);
            __jumpGerbesManager = new YRParticleManager(GameObject.Find("JumpEmitter"), 4, 2f);
        }

        YRMaxHeightBones.Init();

        GameObject waveMeshGO = GameObject.Find("WaveMesh");
        if (waveMeshGO == null)
        {
            Debug.LogError("[YRRiderCtrl] - Unable to find wave GameObject");
        }

        __waveMesh = waveMeshGO.GetComponent<YRWaveMeshCtrl>();
        if (__waveMesh == null)
        {
            Debug.LogError("[YRRiderCtrl] - Error with YRWaveMeshCtrl on wave GameObject");
        }

        // Trail emission is driven manually each frame, so the emitter's own emit flag is turned
        // off here.
        lightTrail = GameObject.Find("Engine/Environment/TrailParticles/LightTrail").particleEmitter;
        lightTrail.emit = false;

        YRSummerSound.Instance.Rider_Init(this, __cameraCtrl);

        // GLOBAL CONFIGS
        takeOffConfigs = GlobalConfigs.Instance.takeOffConfigs;
        glisseConfigs = GlobalConfigs.Instance.glisseConfigs;
        cutbackConfigs = GlobalConfigs.Instance.cutbackConfigs;
        tricksConfigs = GlobalConfigs.Instance.tricksConfigs;
    }

    /// <summary>
    /// Returns the rider to paddling at x = _xIn with balance 100 and speed _vIn. The height is 0.5
    /// (converted with METERS_TO_WORLD) below the current column's top, and never below 0. It calls
    /// updateColomns and updateFaceAndZ, so __waveCtrl must already be set, as reset does before
    /// calling it. Every state and cutback flag is cleared before the cutback FSM is
    /// re-initialised.
    /// </summary>
    public void initRider(float _xIn, float _yIn, float _vIn)
    {
        __riderDisplay.animCtrl.InitAnimState();

        x = _xIn;
        updateColomns();
        // Starts just under the column top, then clamps to water level for columns lower than the
        // offset.
        y = __currentColomnData.yMax - 0.5f * YRWaveDisplay.METERS_TO_WORLD;
        y = Mathf.Max(0f, y);
        updateFaceAndZ();

        rotationX = 0f;
        rotationY = 0f;
        rotationZ = 0f;
        speed = _vIn;
        __speedX = 0f;

        __balance = 100f;
        currentState = YRRiderState.PADDLING;
        currentArea = YRWaveArea.SAFE_AREA;
        __takeOffTime = -1f;
        __stopPlaying = false;
        __keysLocked = false;

        __currentTrick = null;
        __isSlowingDown = false;
        __isSpeedingUp = false;
        __isGoingUp = false;
        __isGoingDown = false;
        __falling = false;
        __isInTubePos = false;
        __finishingTrick = false;
        __landing = false;

        __inCutBack = false;
        isFinishingCutBack = false;
        __finishingCutBack2 = false;
        __toutdroit = false;
        __cutBack2ndPart = false;
        inSwitchingTrick = false;
        __cutBackLimitPassed = false;
        __slowingDownTime = 0f;
        cutbackReverseNeeded = false;

        InitFSMs();
    }

    /// <summary>
    /// Takes the shared cutback Animator and sets its bools to idle. initRider calls this on every
    /// reset.
    /// </summary>
    public void InitFSMs()
    {
        cutbackFSM = YRRiderFSMStates.Instance.cutbackFSM;
        InitCutbackFSM();
    }

    ///////////////////////////
    //        PARAMS         //
    // VIRTUALS - IMPLEMENTS //
    ///////////////////////////
    public virtual void initParams()
    {
        Debug.Log("VIRTUAL CALL NOTHING TO DO");
    }

    public virtual void createRiderDisplay()
    {
        Debug.Log("VIRTUAL CALL NOTHING TO DO");
    }

    public virtual void InitRiderDisplay()
    {
        __riderDisplay.UpdateColor();
    }

    public virtual void createGerbesManager()
    {
        Debug.Log("VIRTUAL CALL NOTHING TO DO");
    }

    public void setScoreMgr(YRScoreManager _scoreManager)
    {
        __scoreManager = _scoreManager;
    }

    /// <summary>
    /// SKILLS
    /// </summary>
    //  [take_off, accel, control, tube, balance, projection, technique]
    public void setSkills(Dictionary<string, float> _skills)
    {
        // Blends each skill-dependent param between its _0 and _100 endpoints in __skillsParams. A
        // skill is on a 0 to 100 scale, and with w = skill / 100 a param becomes p0 * max(0, 1 -
        // w) + p100 * w. For example, take_off 75 with endpoints 2 and 0.4 gives 2 * 0.25 + 0.4 *
        // 0.75 = 0.8. All seven skill keys must be present in _skills, or the dictionary lookup
        // throws. A missing booster set falls back to a fresh Reset one.
        gameplayBoosters = GameplayManager.Instance.gameplayBoosters;
        if (gameplayBoosters == null)
        {
            Debug.Log("[YRRiderCtrl] - no boosters found fron [GameplayManager] - Using Default Booster values !");
            gameplayBoosters = new YRGameplayBoosters();
            gameplayBoosters.Reset();
        }

        __skills = _skills;
        float skillTakeOff = _skills["take_off"];
        float skillAccel = _skills["accel"];
        float skillControl = _skills["control"];
        float skillTube = _skills["tube"];
        float skillBalance = _skills["balance"];
        float skillProjection = _skills["projection"];
        float skillTechnique = _skills["technique"];

        if (AppParams.Instance.logSkills)
        {
            string _logSkills = "[YRRiderCtrl] - Log Skills : \n";
            _logSkills += "skillTakeoff : " + skillTakeOff + "\n";
            _logSkills += "skillAccel : " + skillAccel + "\n";
            _logSkills += "skillControl : " + skillControl + "\n";
            _logSkills += "skillTube : " + skillTube + "\n";
            _logSkills += "skillBalance : " + skillBalance + "\n";
            _logSkills += "skillProjection : " + skillProjection + "\n";
            _logSkills += "skillTechnique : " + skillTechnique + "\n";
            Debug.Log(_logSkills);
        }

        /*
         LAUNCH
        - speed_loss_at_take_off       [take_off][+]
        */
        float normalizedSkill = skillTakeOff / 100f;

        // Max(0, ...) stops the first weight from going negative for skills above 100. The second
        // weight is not capped, so a skill of 120 extrapolates past the _100 endpoint.
        __params["speed_loss_at_take_off"] =
              getSkillParam("speed_loss_at_take_off_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("speed_loss_at_take_off_100") * normalizedSkill;

        /*
         NORMAL
        - speedup_limit                [accel][+]
        - speed_gain_speedup           [accel][?]
        - rotation_speed               [control][+]
        - equilibre_perte_ralenti      [technique][?]
        - vitesse_perte_trick          [technique][+]
        - handling_trick_air_perte     [projection][+]
        - handling_trick_wave_perte    [balance][+]
        - speed_gain_going_down        [technique][?]
        - speed_loss_jumping           [projection][?]
        - perso_cutback_gain_vitesse   [control][?] - [technique][?]
        - balance_loss_down            [balance][?]
        */
        normalizedSkill = skillAccel / 100f;

        __params["speedup_limit"] =
              getSkillParam("speedup_limit_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("speedup_limit_100") * normalizedSkill;

        normalizedSkill = skillAccel / 100f;

        __params["speed_gain_speedup"] =
              getSkillParam("speed_gain_speedup_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("speed_gain_speedup_100") * normalizedSkill;

        normalizedSkill = skillControl / 100f;

        __params["rotation_speed"] =
              getSkillParam("rotation_speed_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("rotation_speed_100") * normalizedSkill;

        // Mixed skill: technique counts 0.8 and balance 0.2, so technique 50 with balance 100
        // gives 0.4 + 0.2 = 0.6.
        normalizedSkill = 0.8f * (skillTechnique / 100f) +
            0.2f * (skillBalance / 100f);

        __params["equilibre_perte_ralenti"] =
              getSkillParam("equilibre_perte_ralenti_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("equilibre_perte_ralenti_100") * normalizedSkill;

        // Three-way mix: technique 0.6, control 0.2, balance 0.2.
        normalizedSkill = (skillTechnique / 100f) * 0.6f +
            (skillControl / 100f) * 0.2f +
            0.2f * (skillBalance / 100f);

        __params["vitesse_perte_trick"] =
              getSkillParam("vitesse_perte_trick_0") * (1f - normalizedSkill)
            + getSkillParam("vitesse_perte_trick_100") * normalizedSkill;

        normalizedSkill = 0.8f * (skillProjection / 100f) +
            0.2f * (skillBalance / 100f);

        __params["handling_trick_air_perte"] =
              getSkillParam("handling_trick_air_perte_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("handling_trick_air_perte_100") * normalizedSkill;

        normalizedSkill = skillBalance / 100f;

        __params["handling_trick_wave_perte"] =
              getSkillParam("handling_trick_wave_perte_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("handling_trick_wave_perte_100") * normalizedSkill;

        // Three-way mix: technique 0.4, take-off 0.2, acceleration 0.4.
        normalizedSkill = 0.4f * (skillTechnique / 100f) +
            0.2f * (skillTakeOff / 100f) +
             0.4f * (skillAccel / 100f);

        __params["speed_gain_going_down"] =
              getSkillParam("speed_gain_going_down_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("speed_gain_going_down_100") * normalizedSkill;

        normalizedSkill = 0.8f * (skillProjection / 100f) + 0.2f * (skillTechnique / 100f);

        __params["speed_loss_jumping"] =
              getSkillParam("speed_loss_jumping_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("speed_loss_jumping_100") * normalizedSkill;

        normalizedSkill = 0.8f * (skillTube / 100f) + 0.2f * (skillControl / 100f);

        // This value becomes the exponent on tube deepness in updateBalance, and
        // tube_perte_equilibre below becomes the per-second rate.
        __params["coef_profondeur_perte_equilibre_tube"] =
              getSkillParam("coef_profondeur_perte_equilibre_tube_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("coef_profondeur_perte_equilibre_tube_100") * normalizedSkill;

        normalizedSkill = 0.8f * (skillTube / 100f) + 0.2f * (skillBalance / 100f);

        __params["tube_perte_equilibre"] =
          getSkillParam("tube_perte_equilibre_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("tube_perte_equilibre_100") * normalizedSkill;

        normalizedSkill = (skillControl / 100f) * 0.5f + (skillTechnique / 100f) * 0.5f;

        // Stored under cutback_gain_vitesse, although its endpoint keys carry the perso_ prefix.
        __params["cutback_gain_vitesse"] =
              getSkillParam("perso_cutback_gain_vitesse_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("perso_cutback_gain_vitesse_100") * normalizedSkill;

        normalizedSkill = skillBalance / 100f;

        __params["balance_loss_down"] =
              getSkillParam("balance_loss_down_0") * Mathf.Max(0f, 1f - normalizedSkill)
            + getSkillParam("balance_loss_down_100") * normalizedSkill;
    }

    /// <summary>
    /// Reads a tuning value. A key that initParams, initSkillsParams or setSkills never stored
    /// makes the Dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public float getParam(string _key)
    {
        return __params[_key];
    }

    ///////////////////////////
    //        UPDATES        //
    ///////////////////////////
    public virtual bool update(float _dt)
    {
        // Update positions if needed
        if (!__paused)
        {
            // Order matters within a step. The position moves first. updateState then reads the
            // new y for air launches, landings and the zone. updateColomns makes balance and
            // tricks see the columns at the final x. The balance step may trigger a fall, and then
            // tricks advance. Particles run with AppParams engineSpeed applied to dt. The display
            // runs last and also advances the take-off and landing timers. A paused rider does
            // nothing and only reports __stopPlaying.
            updatePosition(_dt);

            updateState();

            updateColomns();

            updateBalance(_dt);

            updateTrick(_dt);

            UpdateParticles(AppParams.Instance.engineSpeed * _dt);

            updateRiderDisplay(_dt);
        }

        return __stopPlaying;
    }

    //////////////////////////////////////////////////
    //             POSITIONS STUFF                  //
    //////////////////////////////////////////////////
    public void updatePosition(float _dt)
    {
        // Dispatches on currentState; TAKE_OFF and NEW_TAKE_OFF share the on-wave physics, and
        // other states leave the position untouched. _dt is saved first for UpdateOnWaveState.
        __dt = _dt;

        if (currentState == YRRiderState.PADDLING)
        {
            UpdatePaddlingPosition(_dt);
        }
        else if (currentState == YRRiderState.FLOATER)
        {
            UpdateFloaterPosition(_dt);
        }
        else if (currentState == YRRiderState.ON_WAVE ||
            currentState == YRRiderState.TAKE_OFF ||
            currentState == YRRiderState.NEW_TAKE_OFF)
        {
            UpdateOnWavePosition(_dt);
        }
        else if (currentState == YRRiderState.IN_AIR)
        {
            UpdateAirPosition(_dt);
        }
    }

    /// <summary>
    /// While paddling, the rider stays a full unit (METERS_TO_WORLD) under the column top, with no
    /// sideways motion. Nothing happens while currentFace is null.
    /// </summary>
    protected void UpdatePaddlingPosition(float _dt)
    {
        if (currentFace == null)
        {
            return;
        }

        updateFaceAndZ();

        // INTERPOLATION DE L'ANGLE X (POUR L'APESANTEUR)
        if (y != 0)
        {
            // The tilt follows the face slope, keeping only a tenth of the roll while paddling.
            Vector2 normVec = currentFace.getInclinaison();
            rotationX = normVec.x;
            rotationZ = normVec.y * 0.1f;
        }

        // Fixed step per call, not scaled by _dt.
        z += -0.05f;

        updateColomns();

        y = __currentColomnData.yMax - 1.0f * YRWaveDisplay.METERS_TO_WORLD;
        __speedX = 0f;
    }

    /// <summary>
    /// Rides along the lip. x advances by speed * _dt, positively when isGoingLeft and negatively
    /// otherwise. y and z come from __waveCtrl.getPtFloater, whose y and x components map to y and
    /// z after WORLD_TO_METERS. The heading is held at the base, 270 or 90, for the whole floater.
    /// </summary>
    protected void UpdateFloaterPosition(float _dt)
    {
        int sens;

        if (isGoingLeft)
        {
            rotationY = 270f;
            sens = 1;
        }
        else
        {
            rotationY = 90f;
            sens = -1;
        }

        // Calcul de l'avance en pixel
        float deltaX = speed * sens * _dt;

        // Calcul de la vitesse en X
        if (_dt < float.Epsilon)
        {
            // Avoids dividing by a zero or near-zero frame time.
            __speedX = 0f;
        }
        else
        {
            __speedX = deltaX / _dt;
        }

        float newX = x + deltaX;

        x = newX;

        Vector3 point = __waveCtrl.getPtFloater(x);
        y = point.y * YRWaveDisplay.WORLD_TO_METERS;
        z = point.x * YRWaveDisplay.WORLD_TO_METERS;

        // Speed loses floater_speed_loss spread over floater_time_max seconds, then is clamped to
        // [1, speed_max]. For example, a loss of 4 over 2 s removes 2 per second.
        speed -= getParam("floater_speed_loss") * _dt / getParam("floater_time_max");
        speed = Mathf.Clamp(speed, 1.0f, getParam("speed_max"));

        // Below a speed of 4.5 the balance drains at 100 / floater_time_max per second, so a full
        // balance empties in floater_time_max seconds, floored at 0.
        if (speed < 4.5f)
        {
            __balance -= 100f * _dt / getParam("floater_time_max");
            if (__balance <= 0f)
            {
                __balance = 0f;
            }
        }

        // The floater ends through stopFloater as soon as the column's stateAndTime drops below
        // floater_pose_min.
        if (__currentColomnData.stateAndTime < getParam("floater_pose_min"))
        {
            stopFloater();
        }
    }

    /// <summary>
    /// Moves the rider along the face. The display projects the advance speed * _dt onto the
    /// board's heading, giving a change in x (its z component) and a drop in height (its y
    /// component). The new point is tested against the zones of the column it moves into, and the
    /// first match wins. The cases are: below water, pinned at the top, blocked above zFinTube,
    /// held above zFinImpact near the lip, held at zMousse, or free movement. Afterwards speed is
    /// trimmed by the break progress, and a voice cue may play.
    /// </summary>
    protected void UpdateOnWavePosition(float _dt)
    {
        float oldSpeed = speed;

        // During take-off the heading turns automatically each frame. A bottom take-off turns at
        // its configured speed, and only once y is below its configured start height; a normal
        // take-off turns at 0.8 of rotation_speed.
        if (!__isPreTakeOff && __isTakeOff)
        {
            if (__isBottomTakeOff)
            {
                if (y < takeOffConfigs.startRotationHeightBottomTakeOff)
                {
                    goUpTakeOff(takeOffConfigs.speedRotationBottomTakeOff, _dt);
                }
            }
            else
            {
                goUpTakeOff(0.8f, _dt);
            }
        }

        if (__falling)
        {
            // FORCE SPEED TO DROP DURING FALL ANIM
            speed = __speedBeforeFall * (1 - getFallCoef());
        }

        // The inclination needs the face under the display's world position, so the face is
        // refreshed first. Without a face the whole step is skipped.
        updateFaceAndZ();

        if (currentFace == null)
        {
            return;
        }

        if (y != 0)
        {
            // INTERPOLATION DE L'ANGLE X (POUR L'APESANTEUR)
            Vector2 normVec = currentFace.getInclinaison();
            // Tilt weights by situation. A bottom take-off keeps 0.2 of the pitch and 0.9 of the
            // roll, a normal take-off 0.8 and 0.5, and the reverse cutback finish drops the roll.
            // Any other case keeps the face angles as they are.
            if (__isBottomTakeOff)
            {
                rotationX = normVec.x * 0.2f;
                rotationZ = normVec.y * 0.9f;
            }
            else if (__isTakeOff)
            {
                rotationX = normVec.x * 0.8f;
                rotationZ = normVec.y * 0.5f;
            }
            else if (cutbackReverseNeeded)
            {
                rotationX = normVec.x;
                rotationZ = normVec.y * 0.0f;
            }
            else
            {
                rotationX = normVec.x;
                rotationZ = normVec.y;
            }
        }

        // Calcul de l'avance en pixel
        float factTakeOff = 1f;

        // During take-off the advance is scaled by __dtTakeOff / __takeOffLength. For example,
        // 0.25 s into a 0.5 s take-off gives half the advance.
        if (currentState == YRRiderState.TAKE_OFF || currentState == YRRiderState.NEW_TAKE_OFF)
        {
            factTakeOff = __dtTakeOff / __takeOffLength;
        }

        float deltaX = speed * factTakeOff * _dt;

        // Returns the world-space displacement for an advance of deltaX along the board's current
        // heading.
        Vector3 posAfterAdv = __riderDisplay.projectSpeed(deltaX);

        // Calcul de la vitesse en X
        if (_dt < float.Epsilon)
        {
            __speedX = 0f;
        }
        else
        {
            __speedX = posAfterAdv.z / _dt;
        }

        float newX = x + posAfterAdv.z;
        float newY = y - posAfterAdv.y;

        // Nudges the rider 0.01 down the face per frame while the reverse cutback finish is
        // pending.
        if (cutbackReverseNeeded)
        {
            newY -= 0.01f;
        }

        updateColomns();

        // The columns are recomputed around newX, centred half a resolution step back, so the zone
        // tests below use the column the rider is moving into. This overwrites the shared column
        // data that updateColomns filled on the line above.
        __waveCtrl.getColomnsData(newX, __columnsData);

        __columnsData[0].computeZonesValues();
        __columnsData[1].computeZonesValues();

        __currentColomnData.computeCurrentColomn(newX - __waveCtrl.__currentResol * 0.5f,
            __waveCtrl.__currentResol, __columnsData[0], __columnsData[1]);

        if (newY < 0f)
        {
            // Water level: the rider cannot go below height 0.
            x = newX;
            y = 0;
        }
        else if (newY > __currentColomnData.yMax &&
            ((__currentTrick != null && !__currentTrick.isAirTrick() && !__currentTrick.canFinishInAir())
            || (newY > __currentColomnData.yMax && __falling)
            || (newY > __currentColomnData.yMax && __inCutBack)))
        {
            // ON GARDE L'ANCIENNE POSITION
            x = newX;
            // Pinned at the column top. Ground tricks that cannot end in the air, falls and
            // cutbacks may not leave the wave here; for the other cases UpdateOnWaveState decides
            // whether an air launch happens.
            y = __currentColomnData.yMax;
        }
        else if (newY > __currentColomnData.zFinTube && __currentColomnData.stateAndTime >= getParam("pose_blocage"))
        {
            // NOUVELLE COLONNE N'APPORTE RIEN
            if (__currentColomnData.zFinTube != __currentColomnData.zImpact)
            {
                // Blocked above the tube end once stateAndTime reaches pose_blocage. The rider
                // slides down PAS_SLIDE per second toward zFinTube without passing it. A pending
                // air trick is dropped, which clears __currentTrick and unlocks the keys.
                x = newX;

                Debug.Log("BLOC");

                if (newY - PAS_SLIDE * _dt < __currentColomnData.zFinTube)
                {
                    y = __currentColomnData.zFinTube;
                }
                else
                {
                    y -= PAS_SLIDE * _dt;
                }

                if (__currentTrick != null && __currentTrick.isAirTrick())
                {
                    stopWaitingTrick();
                }
            }

            // When the tube end and the impact line coincide, or the rider is already under the
            // impact line, the rider is pushed 0.1 under zImpact (at least 0.01) into the foam.
            // Outside a cutback the heading is set to the down limit and speed and balance are
            // halved, so 80 becomes 40. Inside a cutback the balance goes to 0, which makes the
            // next updateBalance a fall.
            if (__currentColomnData.zFinTube == __currentColomnData.zImpact || y < __currentColomnData.zImpact)
            {
                x = newX;
                y = __currentColomnData.zImpact - 0.1f;
                y = Mathf.Max(0.01f, y);
                if (!__inCutBack && !isFinishingCutBack && !__finishingCutBack2)
                {
                    if (isGoingLeft)
                    {
                        rotationY = 270 + getParam("rider_angle_max_down");
                    }
                    else
                    {
                        rotationY = 90 - getParam("rider_angle_max_down");
                    }

                    speed = speed * 0.5f;
                    __balance = __balance * 0.5f;
                }
                else
                {
                    __balance = 0f;
                }

                currentArea = YRWaveArea.FOAM_AREA;

                // Tombée dans la mousse depuis le blocage, on compte un hit
                __scoreManager.foamOut();
            }
        }
        else if (
            currentArea != YRWaveArea.FOAM_AREA &&
            __currentColomnData.stateAndTime >= 4.95f &&
            newY < __currentColomnData.zFinImpact + 0.01f)
        {
            // FORCE LIP ANGLE : NO WAY
            x = newX;

            // Near the lip, with stateAndTime at 4.95 or more and outside the foam, the rider may
            // not drop below zFinImpact + 0.01. A rider still taking off here falls with reason
            // Too Late.
            if (__isTakeOff)
            {
                fall("Too Late");
            }

            y = __currentColomnData.zFinImpact + 0.01f;
        }
        else if (
            __currentColomnData.stateAndTime >= 5f
        && y < __currentColomnData.zImpact
        && newY >= __currentColomnData.zMousse)
        {
            // Once the lip is thrown (stateAndTime 5 or more), a rider under the impact line who
            // reaches zMousse is held there. Outside cutbacks the heading is capped so that it
            // does not point above the base: at most 90 going right, at least 270 going left.
            x = newX;
            y = __currentColomnData.zMousse;
            if (!__inCutBack && !isFinishingCutBack && !__finishingCutBack2)
            {
                if (isGoingLeft)
                {
                    if (rotationY < 270)
                        rotationY = 270;
                }
                else
                {
                    if (rotationY > 90)
                        rotationY = 90;
                }

                __inCutBack = false;
                isFinishingCutBack = false;
                __finishingCutBack2 = false;
            }
        }
        else
        {
            // Free movement: speed follows v'^2 = v^2 + k * GRAVITY * (y - newY), with k =
            // speed_loss_going_up when climbing and speed_gain_going_down when descending.
            // Example: v = 5 descending by 0.1 with k = 1 gives 25.981, a gain of about 0.097.
            float vec2d = speed * speed;

            if (y < newY)
            {
                vec2d = (vec2d + (getParam("speed_loss_going_up") * GRAVITY * (y - newY)));
            }
            else
            {
                vec2d = (vec2d + (getParam("speed_gain_going_down") * GRAVITY * (y - newY)));
            }

            if (vec2d > 0)
            {
                float deltaV = Mathf.Sqrt(vec2d) - speed;

                // At or above speed_limit, gains while descending count double.
                if (speed >= getParam("speed_limit") && y > newY)
                {
                    deltaV = deltaV * 2.0f;
                }

                // A cutback may lose speed here but never gain it.
                if (deltaV > 0 && __inCutBack)
                {
                    deltaV = 0f;
                }

                // Friction of friction per second is subtracted only in this branch. When v'^2 is
                // zero or negative, speed goes straight to the clamp below.
                deltaV = deltaV - _dt * getParam("friction");

                speed += deltaV;
            }

            speed = Mathf.Clamp(speed, 1.0f, getParam("speed_max"));

            // Lift pushes the rider up the face. tSA reaches 1 at stateAndTime 2, addY = hollow *
            // 0.2 * tSA, and the lift runs from force_up_min to force_up_max as addY goes from 0
            // to 1. For example, hollow 2.5 at stateAndTime 0.5 gives tSA 0.5 and addY 0.25.
            float tSA = (__currentColomnData.stateAndTime + 1.0f) / 3.0f;
            tSA = Mathf.Min(tSA, 1.0f);
            float addY = __currentColomnData.hollow * 0.2f * tSA;
            float forceUp = getParam("force_up_min") + (getParam("force_up_max") - getParam("force_up_min")) * addY;
            newY += (forceUp) * _dt;

            x = newX;
            y = newY;
        }

        // Once the break front, getYDeferlement, is more than 1 past the break beginning at x,
        // speed loses 0.2 * (excess - 1) / 14 per frame, floored at 1. An excess of 8 costs 0.1
        // per frame.
        float yBeginingBreak = __waveCtrl.getWave().getBreakingBegining(x);
        float yDepassement = __waveCtrl.getYDeferlement() - yBeginingBreak;
        float yStartRalenti = 1f;
        float yEndRalenti = 15f;
        float minSlowDownCoef = 0.2f;
        if (yDepassement > yStartRalenti)
        {
            deltaX = (minSlowDownCoef * (yDepassement - yStartRalenti) / (yEndRalenti - yStartRalenti));
            speed -= deltaX;
            speed = Mathf.Max(1f, speed);
        }

        // VOICE OVERS
        if (oldSpeed < getParam("speed_max")
            * YRVoiceOverManager.GetInstance().WAVE_SPEED_MIN_PERCENT
            && speed >= getParam("speed_max") * YRVoiceOverManager.GetInstance().WAVE_SPEED_MIN_PERCENT)
        {
            // Fires only on the frame in which speed rises through speed_max *
            // WAVE_SPEED_MIN_PERCENT, compared with the speed saved on entry.
            YRVoiceOverManager.PlayEvent("wave_speed");
        }
    }

    /// <summary>
    /// Handles the column top and otherwise reclassifies the zone. Within 0.1 of yMax an air launch
    /// happens only if a trick is pending that is an air trick or can finish in the air, and no
    /// cutback is active. Otherwise the rider is put 0.1 under the top and steered down. Away from
    /// the top the zone is picked by testing height against zFinTube, zFinImpact and zImpact in
    /// that order, with stateAndTime separating vertical from safe and safe from tube.
    /// </summary>
    public virtual void UpdateOnWaveState()
    {
        if (y + 0.1f > __currentColomnData.yMax)
        {
            if (AppParams.Instance.logAir)
            {
                Debug.Log("AIR Test OK - Y : " + y + ", " + __currentColomnData.yMax);
            }

            bool canLaunchAir = true;

            if (__inCutBack)
            {
                canLaunchAir = false;
            }

            if (__currentTrick != null)
            {
                if (!__currentTrick.isAirTrick() && !__currentTrick.canFinishInAir())
                {
                    canLaunchAir = false;
                }
            }
            else
            {
                canLaunchAir = false;
            }

            if (canLaunchAir)
            {
                // GERBES - SPRAY
                if (GERBES_ACTIVEES)
                {
                    // Spray scales and power are lerped by speed / speed_max between the JUMP_
                    // constants.
                    float normSpeed = Mathf.Abs(speed / getParam("speed_max"));
                    float sprayScaleZ = Mathf.Lerp(JUMP_SPEED_Z_MIN, JUMP_SPEED_Z_MAX, normSpeed);
                    float sprayScaleY = Mathf.Lerp(JUMP_SPEED_Y_MIN, JUMP_SPEED_Y_MAX, normSpeed);
                    float sprayScaleX = Mathf.Lerp(JUMP_SPEED_X_MIN, JUMP_SPEED_X_MAX, normSpeed);
                    float sprayPower = Mathf.Lerp(JUMP_POWER_MIN, JUMP_POWER_MAX, normSpeed);


                    __jumpGerbesManager.emit(x, __riderDisplay.getPosition(), sprayPower, rotationY - 90.0f, new Vector3(sprayScaleX, sprayScaleY, sprayScaleZ));
                }

                __scoreManager.launchAir();

                // SOUND
                YRSummerSound.Instance.Rider_LaunchTrick(true);

                __isGoingDown = false;
                __isGoingUp = false;
                __isSlowingDown = false;
                __isSpeedingUp = false;

                // Launch speed: speed_loss_jumping is applied to speed here, and again to the
                // flight's initial speed (lostspeed below). Speed 10 with a factor of 0.9 leaves 9
                // on the rider and starts the flight at 8.1.
                speed = speed * getParam("speed_loss_jumping");

                // Calcul de la vitesse
                Vector3 worldRot = __riderDisplay.getRealRotations();
                float directionRot = rotationY;

                float normRot;

                if (isGoingLeft)
                {
                    // Heading offset from the base, normalised by rider_angle_max_up and scaled so
                    // that the limit gives 26 degrees of launch direction. A trick adds
                    // projectionX * timing, signed by direction and weighted by how far the
                    // heading is from the base.
                    normRot = (directionRot - 270) / getParam("rider_angle_max_up");
                }
                else
                {
                    normRot = (directionRot - 90) / getParam("rider_angle_max_up");
                }

                directionRot = normRot * 26f;

                float sens = isGoingLeft ? 1 : -1;

                sens *= Mathf.Abs(normRot);

                if (__currentTrick != null)
                {
                    directionRot = directionRot + __currentTrick.projectionX * sens * __currentTrick.getTiming();
                }

                // Vertical factor: 1 plus half of the trick's projectionY times its timing, so
                // projectionY 1 at timing 1 gives 1.5.
                float projY = 1.0f;
                if (__currentTrick != null)
                {
                    projY = projY + (0.5f * __currentTrick.projectionY * __currentTrick.getTiming());
                }

                // PROJ Z = VITESSE Z EN M/S
                float projZ = getParam("projection_z_power") * getHollow() * 0.2f;

                // Outward speed is projection_z_power * hollow * 0.2, multiplied by the trick's
                // projectionZ; projZFactor records whether the trick changed it.
                float projZFactor = 1f;
                if (__currentTrick != null)
                {
                    projZFactor = __currentTrick.projectionZ;
                    projZ *= __currentTrick.projectionZ;
                }

                Vector3 riderPos = __riderDisplay.get3DObject().transform.position;

                if (AppParams.Instance.logAir)
                {
                    Debug.Log("AIR onWave : V0 = " + speed + ", VZ = " + projZ);
                    Debug.DrawRay(riderPos, new Vector3(speed, 0, projZ), Color.yellow, 5f);
                }

                float lostspeed = speed * getParam("speed_loss_jumping");
                Vector3 riderWavePos = __riderDisplay.getPosition();

                // A launch during take-off marks a late take-off and halves the outward speed.
                if (__isTakeOff)
                {
                    __isLateTakeOff = true;
                    projZ *= 0.5f;
                }

                // The flight records the display position, the launch speeds and angles, the
                // current orientation and the wave-space point. predictLanding then fills
                // predictedDt and the landing rotations that the air update and display steer
                // toward.
                __currentAir = new YRAir(riderWavePos.x, riderWavePos.y, riderWavePos.z,
                    lostspeed, projY, projZ, directionRot, rotationY, rotationZ,
                    worldRot, __riderDisplay.getQuaternion(), new Vector3(x, y, z));

                float predictRotY = 0f;
                if (__currentTrick != null)
                {
                    predictRotY = __currentTrick.getRotYEndRelative();
                }

                __currentAir.predictLanding(__waveCtrl, isGoingLeft, predictRotY);

                // Does the rider make it ?
                float poseAndTime = __waveCtrl.getWave().getPoseAndTime(__currentAir.predictedX, __waveCtrl.getYDeferlement() - (__currentAir.predictedDt * YRWave.SPEED_M_S));
                // The wave state at the predicted landing is looked up by moving the break front
                // back by predictedDt * SPEED_M_S. If it is 4 or more and the trick altered projZ,
                // the flight is rebuilt with the plain projection, with neither the trick factor
                // nor the take-off halving, and predicted again.
                if (poseAndTime >= 4
                    && projZFactor != 1f)
                {
                    // Calcul of ProjZ by using the pose breaking, otherwise, use the default value with the trick value
                    projZ = (getParam("projection_z_power") * getHollow() * 0.2f);

                    if (AppParams.Instance.logAir)
                    {
                        Debug.Log("AIR onWave 2");
                    }

                    __currentAir = new YRAir(riderWavePos.x, riderWavePos.y, riderWavePos.z,
                    lostspeed, projY, projZ, directionRot, rotationY, rotationZ,
                    worldRot, __riderDisplay.getQuaternion(), new Vector3(x, y, z));

                    predictRotY = 0f;
                    if (__currentTrick != null)
                    {
                        predictRotY = __currentTrick.getRotYEndRelative();
                    }
                    __currentAir.predictLanding(__waveCtrl, isGoingLeft, predictRotY);
                }

                if (__currentTrick != null)
                {
                    if (__currentTrick.isAirTrick())
                    {
                        float minTime = __currentTrick.getMinExecTime(__currentTrick.getTiming());
                        float minTimeAltTrick = __currentTrick.getMinExecTimeAltTrick(__currentTrick.getTiming());

                        // The remaining predicted air time chooses the animation. The trick's own
                        // animation plays if it fits, else the alternate if that fits. Otherwise
                        // the alternate, or the main animation when there is no alternate, runs at
                        // its minimum time and is flagged to fall by time, which UpdateInAirState
                        // turns into a crash at landing. Example: 0.6 s left with a minimum of 0.8
                        // and an alternate of 0.5 plays the alternate over 0.6 s, without a fall.
                        float airDt = __currentAir.predictedDt - __currentAir.dt;
                        float predictedTime = 0f;

                        if (airDt >= minTime)
                        {
                            if (AppParams.Instance.logAnims)
                            {
                            Debug.Log("Launch anim trick 1");
                            }

                            __riderDisplay.animCtrl.LaunchTrick(__currentTrick.GetIdTrick(), airDt);

                            __riderDisplay.playAnim(getName(__currentTrick.getAnimName()), airDt, null);
                            predictedTime = airDt;
                            __currentTrick.setWillFallByTime(false);
                            __currentTrick.setIsDoingAltTrick(false);
                        }
                        else if (minTimeAltTrick > 0f && airDt >= minTimeAltTrick)
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimNameAlt()), airDt, null);
                            __riderDisplay.animCtrl.LaunchTrick(__currentTrick.GetIdTrick(), airDt);

                            predictedTime = airDt;
                            __currentTrick.setWillFallByTime(false);
                            __currentTrick.setIsDoingAltTrick(true);
                        }
                        else if (minTimeAltTrick > 0f)
                        {
                            __riderDisplay.animCtrl.LaunchTrick(__currentTrick.GetIdTrick(), minTimeAltTrick);
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimNameAlt()), minTimeAltTrick, null);

                            predictedTime = minTimeAltTrick;
                            __currentTrick.setWillFallByTime(true);
                            __currentTrick.setIsDoingAltTrick(true);
                        }
                        else
                        {
                            __riderDisplay.animCtrl.LaunchTrick(__currentTrick.GetIdTrick(), minTime);
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimName()), minTime, null);

                            predictedTime = minTime;
                            __currentTrick.setWillFallByTime(true);
                            __currentTrick.setIsDoingAltTrick(true);
                        }

                        // The trick runs for the chosen time and is reported to the score manager
                        // only after its fall flags are set.
                        __currentTrick.start(this, predictedTime);

                        if (AppParams.Instance.logTricks)
                        {
                            Debug.Log("Start trick : " + __currentTrick.getScreenName());
                        }

                        __scoreManager.launchTrick(__currentTrick);
                    }
                }
                else if (__isLateTakeOff)
                {
                    // LATE TAKEOFF
                    float airDt = __currentAir.predictedDt - __currentAir.dt;
                    __riderDisplay.animCtrl.LaunchLateTakeOff(airDt);
                }
                else
                {
                    float airDt = __currentAir.predictedDt - __currentAir.dt;
                    // AIR BASE LOUTRE
                    __riderDisplay.animCtrl.LaunchAirLoutre(airDt);
                }

                if (AppParams.Instance.logAir)
                {
                    Debug.LogWarning("SET [AIR] : " + Time.frameCount);
                }
                // The state switch comes after the flight is fully built, because
                // UpdateAirPosition reads __currentAir on the next frame.
                currentState = YRRiderState.IN_AIR;

                __riderDisplay.animCtrl.Jump();
            }
            else
            {
                // No launch allowed: the rider is kept 0.1 under the top and steered down at full
                // strength, using the frame time saved by updatePosition.
                y = __currentColomnData.yMax - 0.1f;
                __isGoingUp = false;
                changeRotation(-1, __dt, false, 1f);
            }
        }
        else
        {
            // Above the tube end before stateAndTime 4 counts as vertical.
            if (y > __currentColomnData.zFinTube && __currentColomnData.stateAndTime < 4)
            {
                currentArea = YRWaveArea.VERTICAL_AREA;
            }
            else if (y > __currentColomnData.zFinImpact)
            {
                currentArea = YRWaveArea.SAFE_AREA;

                // Above zFinImpact is safe, or tube once stateAndTime reaches 4.5.
                if (__currentColomnData.stateAndTime >= 4.5f)
                {
                    currentArea = YRWaveArea.TUBE_AREA;
                }
            }
            else if (y > __currentColomnData.zImpact)
            {
                if (currentArea == YRWaveArea.SAFE_AREA)
                {
                    Debug.Log("SAFE TO IMPACT");
                }
                else if (currentArea == YRWaveArea.TUBE_AREA)
                {
                    Debug.Log("TUBE TO IMPACT");
                }

                currentArea = YRWaveArea.IMPACT_AREA;
            }
            else if (__currentColomnData.stateAndTime <= 5f)
            {
                // Under the impact line the zone becomes foam only while stateAndTime is at most
                // 5; beyond that the previous zone is kept.
                currentArea = YRWaveArea.FOAM_AREA;
            }
        }
    }

    /// <summary>
    /// Detects touchdown and resolves the flight. On landing the rotations snap to the predicted
    /// ones, the keys lock and the landing blend starts. The trick outcome, or a default penalty,
    /// is then applied before the state returns to ON_WAVE in the foam area, and __currentAir is
    /// dropped.
    /// </summary>
    private void UpdateInAirState()
    {
        // RECEPTION VAGUE
        bool reception = false;

        // Touchdown at water level; y is lifted to 0.01 so that zero checks elsewhere do not treat
        // the rider as at water.
        if (y <= 0)
        {
            y = 0.01f;
            reception = true;
        }

        else
        {
            GameObject rider = get3DObject();
            YRQuadFace3D newFace = __waveCtrl.GetFace(rider.transform.position);

            if (newFace != null)
            {
                if (AppParams.Instance.logAir)
                {
                    newFace.draw();
                }

                // A face contact counts only when the rider's world y is at or below the centre of
                // the face under it and the wave-space y is below the launch height, so contacts
                // on the way up are ignored.
                float deltaRYToCenterFace = rider.transform.position.y - newFace.getCenter().y;
                if (deltaRYToCenterFace <= 0 && __y < __currentAir.riderInitWavePos.y)
                {
                    reception = true;
                    if (AppParams.Instance.logAir)
                    {
                        Debug.Log("LANDING");
                    }
                }
            }
        }

        if (reception)
        {
            if (Mathf.Abs(__currentAir.dt - __currentAir.predictedDt) >= 0.01f && AppParams.Instance.logAir)
            {
                Debug.Log("Real : " + __currentAir.dt + " | Predicted" + __currentAir.predictedDt);
            }

            if (GERBES_ACTIVEES)
            {
                __recepGerbesManager.emit(x, __riderDisplay.getPosition(), RECEP_NB_PARTICULES, rotationY - 90.0f);
            }

            // RESET THE RIDER POSITION TO NO GO MICRO DEC
            rotationX = __currentAir.predictedRotX;
            rotationY = __currentAir.predictedRotY;
            rotationZ = __currentAir.predictedRotZ;

            __landing = true;
            __dtRecep = 0;

            __keysLocked = true;

            // A trick flight applies the speed and balance predicted at launch, then crashes or
            // lands according to the trick's fall flags. A started trick is scored by finishTrick
            // before it is cleared.
            if (__currentTrick != null)
            {
                speed = __futureSpeed;
                __balance = __futureBalance;

                if (__currentTrick.getWillFall() || __currentTrick.getWillFallByTime())
                {
                    recepFall();
                }
                else
                {
                    launchRecepAnim();
                }

                if (__currentTrick.getIsStarted())
                {
                    finishTrick();
                }

                __currentTrick = null;
            }
            else if (__isLateTakeOff)
            {
                // A late take-off scales speed and balance by the configured take-off loss
                // factors.
                speed *= takeOffConfigs.speedLossLateTakeOff;
                __balance *= takeOffConfigs.balanceLossLateTakeOff;

                launchRecepAnim();
            }
            else
            {
                // A plain flight halves speed and keeps 30% of the balance: 80 becomes 24.
                speed = speed * 0.5f;
                __balance = __balance * 0.3f;

                launchRecepAnim();
            }

            if (AppParams.Instance.logAir)
            {
                Debug.LogWarning("SET [WAVE] : " + Time.frameCount);
            }
            currentState = YRRiderState.ON_WAVE;
            currentArea = YRWaveArea.FOAM_AREA;
            __currentAir = null;

            YRSummerSound.Instance.Rider_Land();
        }
    }

    /// <summary>
    /// Turns the heading up (_arrow 1) or down (_arrow -1) at rotation_speed times the input factor
    /// per second, clamped at the configured limits. Going right, up increases rotationY toward 90
    /// + rider_angle_max_up and down decreases it toward 90 - rider_angle_max_down; going left, the
    /// signs flip around 270. Example: going right at 100 with rotation_speed 90, full input and
    /// 0.1 s gives 109, capped at 90 + max_up. With _useAnalogicInput false the factor is
    /// _analogicValue instead of the input manager's value.
    /// </summary>
    protected void changeRotation(int _arrow, float _dt, bool _useAnalogicInput = true, float _analogicValue = 1f)
    {
        if (_arrow == 1)
        {
            float factUp = YREngineController.Instance.inputManager.upFactor;
            if (!_useAnalogicInput)
            {
                factUp = _analogicValue;
            }

            if (!isGoingLeft)
            {
                rotationY = rotationY + getParam("rotation_speed") * factUp * _dt;
                if (rotationY > 90 + getParam("rider_angle_max_up"))
                {
                    rotationY = 90 + getParam("rider_angle_max_up");
                }
            }
            else
            {
                rotationY = rotationY - getParam("rotation_speed") * factUp * _dt;
                if (rotationY < 270 - getParam("rider_angle_max_up"))
                {
                    rotationY = 270 - getParam("rider_angle_max_up");
                }
            }
        }
        else if (_arrow == -1)
        {
            float factDown = YREngineController.Instance.inputManager.downFactor;

            if (!_useAnalogicInput)
            {
                factDown = _analogicValue;
            }

            if (isGoingLeft)
            {
                rotationY = rotationY + getParam("rotation_speed") * factDown * _dt;
                if (rotationY > 270 + getParam("rider_angle_max_down"))
                {
                    rotationY = 270 + getParam("rider_angle_max_down");
                }
            }
            else
            {
                rotationY = rotationY - getParam("rotation_speed") * factDown * _dt;
                if (rotationY < 90 - getParam("rider_angle_max_down"))
                {
                    rotationY = 90 - getParam("rider_angle_max_down");
                }
            }
        }
    }

    public virtual void launchRecepAnim()
    {
        Debug.Log("VIRTUAL RECEP ANIM");
    }

    public virtual void launchRecepAnim(YRRecepType recep)
    {
        Debug.Log("VIRTUAL RECEP ANIM");
    }
    ///////////////////////////
    //      TAKE OFF         //
    ///////////////////////////
    public void GoOnWave(float _direction)
    {
        // The bottom take-off is chosen by left shift or the input manager's flag, and the flag is
        // then cleared so it applies to one take-off only.
        GoOnWave(_direction, Input.GetKey(KeyCode.LeftShift) || InputManager.Instance.takeOffBottomKeyIsDown);
        InputManager.Instance.takeOffBottomKeyIsDown = false;
    }

    /// <summary>
    /// Starts riding. Direction 1 sets isGoingLeft on the rider, on the animation controller and in
    /// the camera flag, and any other value clears them. A bottom take-off enters NEW_TAKE_OFF and
    /// calls takeOffBottom; otherwise the state is TAKE_OFF with a 0.5 s blend and takeOff is
    /// called.
    /// </summary>
    public void GoOnWave(float _direction, bool _newTakeOff)
    {
        if (_direction == 1)
        {
            isGoingLeft = true;
            __riderDisplay.animCtrl.isGoingLeft = true;

            isGoingLeftCamera = true;
        }
        else
        {
            isGoingLeft = false;

            __riderDisplay.animCtrl.isGoingLeft = false;

            isGoingLeftCamera = false;
        }

        __riderDisplay.stopAnim();

        if (IsTakeOffLate() && AppParams.Instance.logTakeOff)
        {
            Debug.Log("[YRRiderCtrl] - LATE TAKE OFF");
        }

        if (AppParams.Instance.logTakeOff)
        {
            Debug.Log("[YRRiderCtrl] - NORMAL TAKE OFF");
        }

        if (_newTakeOff)
        {
            currentState = YRRiderState.NEW_TAKE_OFF;
            __dtTakeOff = 0;

            if (AppParams.Instance.logTakeOff)
            {
                Debug.Log("[YRRiderCtrl] - take off bottom");
            }
            takeOffBottom();
        }
        else
        {
            currentState = YRRiderState.TAKE_OFF;
            __takeOffLength = 0.5f;
            __dtTakeOff = 0;
            if (AppParams.Instance.logTakeOff)
            {
                Debug.Log("[YRRiderCtrl] take off");
            }
            takeOff();
        }
        // Take-off costs 4 * speed_loss_at_take_off, floored at 1: speed 5 with a loss of 0.5
        // leaves 3. The time is recorded for getTravelingCoef, and the score manager receives the
        // height and hollow * wave time.
        speed = speed - 4f * getParam("speed_loss_at_take_off");

        speed = Mathf.Max(1f, speed);

        __takeOffTime = Time.realtimeSinceStartup;

        __scoreManager.takeOff(getHeight(), getHollow() * getWaveTime());
    }

    /// <summary>
    /// Blends from the idle pose toward the up or down pose by how far the heading is from the
    /// base, relative to the matching limit, over 0.175. The toWave callback switches to ON_WAVE
    /// when the blend ends. Example: going left at 285 with max_down 30 blends halfway to _down.
    /// </summary>
    public void toWaveState()
    {
        string pose = "pose_normal";

        if (isGoingLeft)
        {
            if (rotationY - 270f > 0)
            {
                float factDown = (rotationY - 270f) / getParam("rider_angle_max_down");
                __riderDisplay.interpoToCalculatedPose(getName(pose + "_idle"), getName(pose + "_down"), factDown, 0.175f, toWave);
            }
            else
            {
                float factUp = (rotationY - 270f) / -getParam("rider_angle_max_up");
                __riderDisplay.interpoToCalculatedPose(getName(pose + "_idle"), getName(pose + "_up"), factUp, 0.175f, toWave);
            }
        }
        else
        {
            if (rotationY - 90f > 0)
            {
                float factUp = (rotationY - 90f) / getParam("rider_angle_max_up");
                __riderDisplay.interpoToCalculatedPose(getName(pose + "_idle"), getName(pose + "_up"), factUp, 0.175f, toWave);
            }
            else
            {
                float factDown = (rotationY - 90f) / -getParam("rider_angle_max_down");
                __riderDisplay.interpoToCalculatedPose(getName(pose + "_idle"), getName(pose + "_down"), factDown, 0.175f, toWave);
            }
        }
    }

    public void toWave()
    {
        currentState = YRRiderState.ON_WAVE;
    }

    public virtual void takeOff()
    {
        Debug.Log(TAG + "TAKE OFF VIRTUAL CALL NOTHING TO DO");
    }

    public virtual void takeOffBottom()
    {
        Debug.Log(TAG + "TO BOTTOM VIRTUAL CALL NOTHING TO DO");
    }

    /// <summary>
    /// Plays take_off_in; when it completes, toTurnFront interpolates to take_off_out.
    /// </summary>
    public void newTakeOff()
    {
        __riderDisplay.animCtrl.StartTakeOff();
        __riderDisplay.playAnim(getName("take_off_in"), 0, toTurnFront);
    }

    public void toTurnFront()
    {
        __riderDisplay.interpoToPose(getName("take_off_out"), 0, null);
    }

    /// <summary>
    /// Uses the column sampled at the rider's current x, so it reflects the most recent
    /// updateColomns call.
    /// </summary>
    public bool IsTakeOffLate()
    {
        return __currentColomnData.hollow >= LATE_TAKE_OFF_MIN_HOLLOW
            && __currentColomnData.stateAndTime >= LATE_TAKE_OFF_MIN_STATEANDTIME;
    }

    public virtual void LateTakeOff()
    {
        Debug.Log(TAG + "LATE TAKE OFF - VIRTUAL CALL NOTHING TO DO");
    }

    /// <summary>
    /// Braking on the wave, outside cutbacks and key locks. Speed shrinks by the fraction
    /// glisseConfigs.speedLossBraking * value * Time.deltaTime per call, floored at 1, so 0.5 * 1 *
    /// 0.02 removes 1%.
    /// </summary>
    public void slowDown(float value, float deltaTime)
    {
        if (
            !__keysLocked &&
            currentState == YRRiderState.ON_WAVE
            && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2
            )
        {
            float factLossSpeed = glisseConfigs.speedLossBraking * value * Time.deltaTime;

            speed *= (1f - factLossSpeed);

            speed = Mathf.Max(1.0f, speed);

            if (!__isSlowingDown)
            {
                __slowingDownTime = 0f;
                __isSlowingDown = true;
                __isSpeedingUp = false;
            }

            __slowingDownTime += deltaTime;

            // deltaTime only drives the stall timer, and wave_stall plays once, on the call that
            // crosses WAVE_STALL_MIN_TIME.
            if (__slowingDownTime >= YRVoiceOverManager.GetInstance().WAVE_STALL_MIN_TIME
               && __slowingDownTime - deltaTime < YRVoiceOverManager.GetInstance().WAVE_STALL_MIN_TIME)
            {
                YRVoiceOverManager.PlayEvent("wave_stall");
            }
        }
    }

    public void stopSlowDown()
    {
        if (__isSlowingDown)
        {
            __isSlowingDown = false;
        }
    }

    /// <summary>
    /// Accelerates on the wave when not braking, not in the tube and outside cutbacks, and flags
    /// the speed-up. In the tube position it still accelerates, but leaves the pose and flags
    /// alone.
    /// </summary>
    public void speedUp()
    {
        if (!__keysLocked)
        {
            if (
                currentState == YRRiderState.ON_WAVE
                && !__isSlowingDown
                && !__isInTubePos
                && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2
                )
            {
                ProcessSpeed();

                if (!__isSpeedingUp)
                {
                    if (!__isGoingUp && !__isGoingDown)
                    {
                        beginInterpo("pose_acceleration", 0f);
                    }
                    __isSpeedingUp = true;
                    __isSlowingDown = false;
                }
            }
            else if (__isInTubePos)
            {
                ProcessSpeed();
            }
        }
    }

    /// <summary>
    /// Closes part of the gap to speed_limit on each call: (speed_limit - speed) /
    /// speed_gain_speedup times the strongest horizontal input. Speed 6, limit 10, gain 20 and full
    /// input add 0.2. It never goes past speed_limit and does nothing at or above it.
    /// </summary>
    private void ProcessSpeed()
    {
        if (speed < getParam("speed_limit"))
        {
            float deltaSpeed = ((getParam("speed_limit") - speed)) / getParam("speed_gain_speedup");
            speed += deltaSpeed * YREngineController.Instance.inputManager.GetMaxHorizontalValue();
            speed = Mathf.Clamp(speed, 0f, getParam("speed_limit"));
        }
    }

    /// <summary>
    /// Same gating as speedUp() without the tube exception. The gain is per call and scaled by
    /// value.
    /// </summary>
    public void speedUp(float value, float deltaTime)
    {
        if (
            !__keysLocked &&
            currentState == YRRiderState.ON_WAVE
            && !__isSlowingDown && !__inCutBack &&
            !isFinishingCutBack && !__finishingCutBack2
            )
        {
            ProcessSpeed(value, deltaTime);

            if (!__isSpeedingUp)
            {
                if (!__isGoingUp && !__isGoingDown)
                {
                    beginInterpo("accel", 0f);
                }
                __isSpeedingUp = true;
                __isSlowingDown = false;
            }
        }
    }

    private void ProcessSpeed(float value, float deltaTime)
    {
        if (speed < getParam("speed_limit"))
        {
            float deltaSpeed = ((getParam("speed_limit") - speed)) / getParam("speed_gain_speedup");
            speed += deltaSpeed * value;
            speed = Mathf.Clamp(speed, 0f, getParam("speed_limit"));
        }
    }

    /// <summary>
    /// Leaving speed-up returns to the normal pose, except in the tube position.
    /// </summary>
    public void stopSpeedUp()
    {
        if (__isSpeedingUp)
        {
            __isSpeedingUp = false;
            if (!__isInTubePos)
            {
                beginInterpo("pose_normal", 0f);
            }
        }
    }

    /// <summary>
    /// Enters the tube position on the wave, only once and not during take-off. A heading within 30
    /// degrees of the base snaps to 15 degrees on the down side, per changeRotation's convention:
    /// 285 going left, 75 going right. Any other heading is kept.
    /// </summary>
    public void startTubePos()
    {
        if (
            !__keysLocked &&
            currentState == YRRiderState.ON_WAVE
            && !__isTakeOff
            && !__isInTubePos)
        {
            __riderDisplay.animCtrl.StartTube();
            __isInTubePos = true;
            __isGoingUp = false;
            __isGoingDown = false;
            if (rotationY < 300 && rotationY > 240)
            {
                rotationY = 285;
            }
            else if (rotationY < 120 && rotationY > 60)
            {
                rotationY = 75;
            }
        }
    }

    public void startTubePos_DEPREC()
    {
        if (
            !__keysLocked &&
            currentState == YRRiderState.ON_WAVE)
        {
            if (rotationY < 300 && rotationY > 240)
            {
                rotationY = 285;
                if (!__isInTubePos)
                {
                    __riderDisplay.animCtrl.StartTube();
                    __isInTubePos = true;
                    __isGoingUp = false;
                    __isGoingDown = false;
                }
            }
            else if (rotationY < 120 && rotationY > 60)
            {
                rotationY = 75;
                if (!__isInTubePos)
                {
                    __riderDisplay.animCtrl.StartTube();
                    __isInTubePos = true;
                    __isGoingUp = false;
                    __isGoingDown = false;
                }
            }
        }
    }

    public void stopTubePos()
    {
        if (currentState == YRRiderState.ON_WAVE && __isInTubePos)
        {
            __riderDisplay.animCtrl.StopTube();

            __isInTubePos = false;
        }
    }

    ///////////////////////
    //       FALLS       //
    ///////////////////////
    public void fall()
    {
        fall(string.Empty);
    }

    /// <summary>
    /// Crashes once; later calls only log while __falling is set. It starts the fall spray, resets
    /// the cameras, picks the crash animation and reports the fall. It then zeroes balance, saves
    /// the speed for the decay in UpdateOnWavePosition and sets __stopPlaying, so that update
    /// reports the end.
    /// </summary>
    public void fall(string reason)
    {
        if (AppParams.Instance.logRider)
        {
            Debug.Log("Fall because : " + reason);
        }

        if (!__falling)
        {
            if (GERBES_ACTIVEES)
            {
                __gerbesManager.start(FALL_START_TIME, FALL_END_TIME, FALL_POWER, FALL_TIME);
            }
            YREngineController.Instance.engine.ResetCam();
            __cameraCtrl.Reset();

            FindWaveCrashAnim();

            __riderDisplay.animCtrl.Crash(crashType, __riderDisplay.hide);

            __scoreManager.fall(reason);

            __balance = 0f;
            __speedBeforeFall = speed;
            __stopPlaying = true;
            __falling = true;

            __cameraCtrl.Reset();
        }
    }

    /// <summary>
    /// Deal with fall during recep phase
    /// </summary>
    public void recepFall()
    {
        recepFall(string.Empty);
    }

    /// <summary>
    /// Deal with fall during recep phase
    /// </summary>
    public void recepFall(string reason)
    {
        // Crash on landing from a trick. FindAirCrashAnim reads __currentTrick, so a trick has to
        // be set. Unlike fall, it leaves speed, cameras and spray alone and ends the landing
        // blend.
        if (!__falling)
        {
            __riderDisplay.animCtrl.landed = true;

            FindAirCrashAnim();

            __riderDisplay.animCtrl.Crash(crashType, __riderDisplay.hide);

            __scoreManager.fall(reason);

            __balance = 0f;
            __stopPlaying = true;
            __falling = true;
            __landing = false;
        }
    }

    /// <summary>
    ///
    /// Quand le rider fait sa demande de sortie
    /// </summary>
    public void leaveWave()
    {
        // On the wave, ends the ride with a crash animation and the leave-wave spray, without
        // reporting a fall to the score manager. In any other state it falls with reason Exit.
        // Nothing happens while already falling.
        if (!__falling)
        {
            if (currentState == YRRiderState.ON_WAVE)
            {
                FindWaveCrashAnim();

                __riderDisplay.animCtrl.Crash(crashType, __riderDisplay.hide);

                if (GERBES_ACTIVEES)
                {
                    __gerbesManager.start(LEAVE_WAVE_START_TIME, LEAVE_WAVE_END_TIME, LEAVE_WAVE_PARTICLE_POWER,
                        LEAVE_WAVE_TIME);
                }

                __balance = 0f;
                __stopPlaying = true;
                __falling = true;

                __speedBeforeFall = speed;

                Debug.Log(__scoreManager.getScore());
            }
            else
            {
                fall("Exit");
            }
        }
    }

    /// <summary>
    /// Maps the trick being landed to its crash animation; tricks not listed get DEFAULT_CRASH.
    /// </summary>
    protected void FindAirCrashAnim()
    {
        switch (__currentTrick.GetIdTrick())
        {
            case YRTrickName.EL_ROLLO_BODYBOARD:
                crashType = YRCrashType.ROLLO;
                break;
            case YRTrickName.INVERT_AIR_BODYBOARD:
                crashType = YRCrashType.INVERT_AIR;
                break;
            case YRTrickName.FORWARD_AIR_BODYBOARD:
                crashType = YRCrashType.AIR_FORWARD;
                break;
            case YRTrickName.REVERSE_AIR_BODYBOARD:
                crashType = YRCrashType.AIR_REVERSE;
                break;
            case YRTrickName.ARS_BODYBOARD:
                crashType = YRCrashType.ARS;
                break;
            case YRTrickName.BACKFLIP_BODYBOARD:
                crashType = YRCrashType.BACKFLIP;
                break;

            default:
                crashType = YRCrashType.DEFAULT_CRASH;
                return;
        }
    }

    /// <summary>
    /// Checks paddling, take-off, tube and trick, in that order. A running trick other than the two
    /// spins leaves crashType as it was.
    /// </summary>
    protected void FindWaveCrashAnim()
    {
        if (IsPaddling())
        {
            crashType = YRCrashType.PADDLING_CRASH;
        }
        else if (__isTakeOff)
        {
            crashType = YRCrashType.LATE_TAKE_OFF_IN_CRASH;
        }
        else if (__isInTubePos)
        {
            crashType = YRCrashType.TUBE_CRASH;
        }
        else if (__currentTrick != null)
        {
            if (__currentTrick.GetIdTrick() == YRTrickName.FORWARD_SPIN_BODYBOARD)
            {
                crashType = YRCrashType.FORWARD_SPIN;
            }
            else if (__currentTrick.GetIdTrick() == YRTrickName.REVERSE_SPIN_BODYBOARD)
            {
                crashType = YRCrashType.REVERSE_SPIN;
            }
        }
        else
        {
            crashType = YRCrashType.DEFAULT_CRASH;
        }
    }

    public void UpdateTrail()
    {
        Debug.Log("UPDATE TRAIL SHUNTED");
    }

    ///////////////////////////
    //       TRICKS          //
    ///////////////////////////
    /// <summary>
    /// LAUNCH TRICK
    /// </summary>
    /// <param name="_idTrick"></param>
    public void launchTrick(YRTrickName _idTrick)
    {
        // The trick is refused in several cases: keys locked, in a cutback, locked in the user
        // profile (unless AppParams ignores locks), in the tube, more than 0.2 s into a flight,
        // while paddling, or during take-off. Every path that passes these checks, including the
        // fall path, ends with __keysLocked set.
        if (!__keysLocked && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2)
        {
            if (!AppParams.Instance.ignoreLockedTricks && !(Singleton<GameManager>.Instance.UserProfile.IsTrickUnlocked(_idTrick)))
            {
                Debug.Log("NOPE " + _idTrick + " Trick Locked");
                return;
            }

            // TUBE OU PADDLING ANNULATION
            if (isInTubePosition())
            {
                Debug.Log("NOPE TUBE !");
                return;
            }

            if (currentState == YRRiderState.IN_AIR && __currentAir.dt > 0.2f)
            {
                Debug.Log("TOO LATE, ALREADY IN AIR !");
                return;
            }

            if (currentState == YRRiderState.PADDLING)
            {
                Debug.Log("NOPE PADDLING !");
                return;
            }

            if (currentState == YRRiderState.TAKE_OFF || __isTakeOff)
            {
                Debug.Log("NOPE TAKEOFF !");
                return;
            }

            YRTrick newTrick = getTrick(_idTrick);

            if (newTrick == null)
            {
                Debug.LogWarning("Trick null " + _idTrick);
                return;
            }

            // Timing is computed from the rider's current situation before the score manager
            // processes the trick.
            newTrick.ProcessTiming(this);

            __scoreManager.ProcessTrick(newTrick);

            if (AppParams.Instance.logTricks)
            {
                Debug.Log("Start launch " + newTrick.getScreenName());
            }

            // AIR TRICK
            if (newTrick.isAirTrick())
            {
                // ABORTED IF MAX_ROTATION
                if (!isGoingLeft)
                {
                    // An air trick needs the heading on the up side of the base: above 90 going
                    // right, below 270 going left.
                    if (rotationY <= 90)
                    {
                        if (AppParams.Instance.logTricks)
                        {
                            Debug.Log("Trick aborted ! (L - rot Y < 90)");
                        }
                        return;
                    }
                }
                else
                {
                    if (rotationY >= 270)
                    {
                        if (AppParams.Instance.logTricks)
                        {
                            Debug.Log("Trick aborted ! (R - rot Y > 270)");
                        }
                        return;
                    }
                }

                if (currentState != YRRiderState.IN_AIR)
                {
                    // ABORTED IF MAX DELTA HEIGHT
                    float deltaY = __currentColomnData.height - y;
                    // From the wave, an air trick is refused when the rider is more than
                    // maxDeltaHeightAirTrick below the column height.
                    if (deltaY > tricksConfigs.maxDeltaHeightAirTrick)
                    {
                        if (AppParams.Instance.logTricks)
                        {
                            Debug.Log("deltaY = " + deltaY + " Expected : " + tricksConfigs.maxDeltaHeightAirTrick);
                        }
                        if (AppParams.Instance.logTricks)
                        {
                            Debug.Log("Trick should be aborted ! (max delta)");
                        }
                        if (AppParams.Instance.logTricks)
                        {
                            Debug.Log("TRICK ABORT SHUNTED");
                        }
                        return;
                    }
                }
            }
            else
            {
                // Wave tricks cannot start in the air, and high tricks need getRotationY at 0 or
                // more, which means not on the down side.
                if (currentState == YRRiderState.IN_AIR)
                {
                    return;
                }

                if (newTrick.isHighTrick() && getRotationY() < 0)
                {
                    if (AppParams.Instance.logTricks)
                    {
                        Debug.Log("Trick aborted ! (rot Y < 0)");
                    }
                    return;
                }

                // A relative end rotation over 46 degrees marks a switching trick, which the
                // display slides instead of blending.
                if (Mathf.Abs(newTrick.getRotYEndRelative()) > 46f)
                {
                    inSwitchingTrick = true;
                    if (AppParams.Instance.logTricks)
                    {
                        Debug.Log("inSwitchingTrick");
                    }
                }
            }
            // WAVE TRICK - End WAVE TRICK

            float _timing = newTrick.CalculateTiming(this);

            // An air trick only predicts its balance loss, which is applied at landing. A wave
            // trick pays handling_trick_wave_perte plus its timing-based loss at once. Losses
            // scale by 1 - BOOST_TRICK / 100, with negative boosts counted as 0, so boost 25 turns
            // a loss of 20 into 15.
            float predictedFinalBalanceLoss = 0f;

            if (newTrick.isAirTrick())
            {
                predictedFinalBalanceLoss = newTrick.GetBalanceLoss();

                float inverseboostFactor = 1.0f - Mathf.Max(0, gameplayBoosters.BOOST_TRICK) * 0.01f;

                if (AppParams.Instance.logSkills)
                {
                    Debug.Log("Launch air trick balance loss boostFactor : " + inverseboostFactor);
                }

                __futureBalance = __balance - (predictedFinalBalanceLoss * inverseboostFactor);
            }
            else
            {
                predictedFinalBalanceLoss = getParam("handling_trick_wave_perte")
                            + newTrick.getBalanceLoss(_timing);

                float inverseboostFactor = 1.0f - Mathf.Max(0, gameplayBoosters.BOOST_TRICK) * 0.01f;

                if (AppParams.Instance.logSkills)
                {
                    Debug.Log("Launch wave trick balance loss boostFactor : " + inverseboostFactor);
                }
                __balance = __balance - (predictedFinalBalanceLoss * inverseboostFactor);
                __futureBalance = __balance;
            }

            if (gameplayBoosters.BOOST_TRICK > 0)
            {
                OnUseTrickBooster();
            }

            // A predicted balance under 5 commits the trick as a fall. In the air the animation
            // still plays and the crash comes at landing. From the wave, an air trick stays
            // pending with its fall flag, and a wave trick crashes at once with exit reason TRICK.
            bool trickFallByBalance = true;
            if (__futureBalance < 5f)
            {
                trickFallByBalance = false;

                // FALL
                __currentTrick = newTrick;
                __currentTrick.setWillFall(true);

                if (__currentTrick.isAirTrick())
                {
                    if (currentState == YRRiderState.IN_AIR)
                    {
                        float minTime = __currentTrick.getMinExecTime(__currentTrick.getTiming());
                        float minTimeAltTrick = __currentTrick.getMinExecTimeAltTrick(__currentTrick.getTiming());
                        float predictedTime = 0;
                        float airDt = __currentAir.predictedDt - __currentAir.dt;
                        Debug.Log("LATE " + minTimeAltTrick);
                        __riderDisplay.animCtrl.LaunchTrick(__currentTrick.GetIdTrick(), airDt);
                        if (airDt >= minTime)
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimName()), airDt, null);
                            predictedTime = airDt;
                        }
                        else if (minTimeAltTrick > 0f && airDt >= minTimeAltTrick)
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimNameAlt()), airDt, null);
                            predictedTime = airDt;
                        }
                        else if (minTimeAltTrick > 0f)
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimNameAlt()), minTimeAltTrick, null);
                            predictedTime = minTimeAltTrick;
                        }
                        else
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimName()), minTime, null);
                            predictedTime = minTime;
                        }

                        __currentTrick.start(this, predictedTime);
                        __scoreManager.launchTrick(newTrick);
                    }
                }
                else
                {
                    fall();
                    YREngineController.Instance.engine.__run.exitReason = "TRICK";
                }
            }
            if (trickFallByBalance)
            {
                __currentTrick = newTrick;
                __currentTrick.setTiming(_timing);
                __currentTrick.setWillFall(false);

                float speedLoss = newTrick.GetSpeedLoss();

                float inverseboostFactor = 1.0f - Mathf.Max(0, gameplayBoosters.BOOST_TRICK) * 0.01f;
                if (gameplayBoosters.BOOST_TRICK > 0)
                {
                    OnUseTrickBooster();
                }

                if (AppParams.Instance.logSkills)
                {
                    Debug.Log("Launch wave trick speed loss boostFactor : " + inverseboostFactor);
                }

                // Speed after the trick, floored at 1. It is applied at landing for air tricks and
                // immediately for wave tricks.
                __futureSpeed = speed - (speedLoss * inverseboostFactor);

                if (__futureSpeed < 1f)
                {
                    __futureSpeed = 1f;
                }
                else if (speed > getParam("speed_max"))
                {
                    speed = getParam("speed_max");
                }

                // An air trick launched from the wave waits here, and UpdateOnWaveState starts it
                // when the rider reaches the top. One launched in flight plays now over the
                // remaining predicted air time and moves the predicted landing yaw by its end
                // rotation.
                if (__currentTrick.isAirTrick())
                {
                    if (currentState == YRRiderState.IN_AIR)
                    {
                        float minTime = __currentTrick.getMinExecTime(__currentTrick.getTiming());
                        float minTimeAltTrick = __currentTrick.getMinExecTimeAltTrick(__currentTrick.getTiming());
                        float airDt = __currentAir.predictedDt - __currentAir.dt;

                        __currentAir.setPredictedRotationY(__currentTrick.getRotYEndRelative(), isGoingLeft);

                        __riderDisplay.animCtrl.LaunchTrick(__currentTrick.GetIdTrick(), airDt);

                        float predictedTime = 0f;
                        if (airDt >= minTime)
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimName()), airDt, null);
                            predictedTime = airDt;
                            __currentTrick.setWillFallByTime(false);
                            __currentTrick.setIsDoingAltTrick(false);
                        }
                        else if (minTimeAltTrick > 0f && airDt >= minTimeAltTrick)
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimNameAlt()), airDt, null);
                            predictedTime = airDt;
                            __currentTrick.setWillFallByTime(false);
                            __currentTrick.setIsDoingAltTrick(true);
                        }
                        else if (minTimeAltTrick > 0f)
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimNameAlt()), minTimeAltTrick, null);
                            predictedTime = minTimeAltTrick;
                            __currentTrick.setWillFallByTime(true);
                            __currentTrick.setIsDoingAltTrick(true);
                        }
                        else
                        {
                            __riderDisplay.playAnim(getName(__currentTrick.getAnimName()), airDt, null);
                            predictedTime = airDt;
                            __currentTrick.setWillFallByTime(true);
                            __currentTrick.setIsDoingAltTrick(false);
                        }
                        __currentTrick.start(this, predictedTime);
                        __scoreManager.launchTrick(newTrick);
                    }
                }
                else
                {
                    // A wave trick runs for its minimum execution time at the current timing, with
                    // spray over the same duration.
                    speed = __futureSpeed;
                    speed = Mathf.Max(1f, speed);

                    float dur = __currentTrick.getMinExecTime(__currentTrick.getTiming());

                    if (GERBES_ACTIVEES)
                    {
                        __gerbesManager.start(newTrick.getSprayStart(), newTrick.getSprayEnd(),
                            newTrick.getSprayPower(), dur);
                    }

                    __currentTrick.setWillFallByTime(false);
                    __currentTrick.start(this, dur);
                    __scoreManager.launchTrick(newTrick);

                    __riderDisplay.animCtrl.LaunchTrick(__currentTrick.GetIdTrick(), dur);
                }
            }
            __keysLocked = true;
        }
    }

    ///////////////////
    //  TRICK STUFF  //
    ///////////////////
    public void updateTrick(float _dt)
    {
        // Advances a started trick with the current height. Wave tricks pull the heading toward
        // 290 or 70 at 100 degrees per second. When the trick reports finished, finishTrick runs.
        // When it reports finishing, a one-time blend toward the pose for its end heading starts;
        // air and switching tricks skip this blend.
        if (__currentTrick != null)
        {
            if (__currentTrick.getIsStarted())
            {
                __currentTrick.update(_dt, y);

                if (!__currentTrick.isAirTrick())
                {
                    if (isGoingLeft)
                    {
                        if (rotationY < 290)
                        {
                            rotationY = rotationY + 100 * _dt;
                        }
                    }
                    else
                    {
                        if (rotationY > 70)
                        {
                            rotationY = rotationY - 100 * _dt;
                        }
                    }
                }

                if (__currentTrick.isFinished())
                {
                    finishTrick();
                }
                else if (!__finishingTrick && __currentTrick.isFinishing() && !__currentTrick.isAirTrick() &&
                    !inSwitchingTrick)
                {
                    // The blend weight is the end heading's distance from the base over the
                    // matching limit. For example, going right with an end of 110 and max_up 40
                    // gives 0.5 toward pose_normal_up.
                    float end = __currentTrick.getRotYEnd();
                    string pose = "pose_normal";

                    if (__isSpeedingUp)
                    {
                        pose = "pose_acceleration";
                    }
                    if (__isSlowingDown)
                    {
                        pose = "pose_stall";
                    }

                    // INTERPOLATION SMOOTH
                    float duration = 0.2f;
                    if (isGoingLeft)
                    {
                        if (end - 270 > 0)
                        {
                            float fact = (end - 270) / getParam("rider_angle_max_down");
                            __riderDisplay.interpoToCalculatedPose(getName(pose), getName("pose_normal_down"), fact, duration, null);
                        }
                        else
                        {
                            float fact = (end - 270) / -getParam("rider_angle_max_up");
                            __riderDisplay.interpoToCalculatedPose(getName(pose), getName("pose_normal_up"), fact, duration, null);
                        }
                    }
                    else
                    {
                        if (end - 90 > 0)
                        {
                            float fact = (end - 90) / getParam("rider_angle_max_up");
                            __riderDisplay.interpoToCalculatedPose(getName(pose), getName("pose_normal_up"), fact, duration, null);
                        }
                        else
                        {
                            float fact = (end - 90) / -getParam("rider_angle_max_down");
                            __riderDisplay.interpoToCalculatedPose(getName(pose), getName("pose_normal_down"), fact, duration, null);
                        }
                    }

                    __finishingTrick = true;
                }
            }
        }
    }

    /// <summary>
    /// Resolves the current trick. A success plays a voice cue by timing and adds the trick's final
    /// score unless the rider is in the foam-lip zone; a fall plays a fall cue. Wave tricks are
    /// cleared here and unlock the keys, while an air trick stays in __currentTrick until
    /// UpdateInAirState clears it.
    /// </summary>
    public void finishTrick()
    {
        __currentTrick.setIsStarted(false);

        if (!__currentTrick.getWillFall() && !__currentTrick.getWillFallByTime())
        {
            // VOICEOVER
            if (__currentTrick.getTiming100() >= YRVoiceOverManager.GetInstance().MANEUVER_DONE_AMAZING_MIN_TIMING)
            {
                YRVoiceOverManager.PlayEvent("maneuver_done_amazing");
            }
            else if (__currentTrick.getTiming100() >= YRVoiceOverManager.GetInstance().MANEUVER_DONE_GOOD_MIN_TIMING)
            {
                YRVoiceOverManager.PlayEvent("maneuver_done_good");
            }
            else
            {
                YRVoiceOverManager.PlayEvent("maneuver_done_ok");
            }

            // PAS DE BONUS SUR UNE CUT BACK DANS LA MOUSSE
            if (!isInFoam())
            {
                // Ajout points du trick
                float newPts = __scoreManager.getPtsForTrick(this, __currentTrick);
                __scoreManager.addPts(__currentTrick.__score.finalScore);
            }
        }
        else
        {
            // VOICEOVER
            if (__currentTrick.getTiming100() <= YRVoiceOverManager.GetInstance().FALL_MANEUVER_TIMING_DUMB)
            {
                YRVoiceOverManager.PlayEvent("fall_dumb");
            }
            else
            {
                YRVoiceOverManager.PlayEvent("fall_maneuver");
            }
        }

        if (!__currentTrick.isAirTrick())
        {
            checkSwitch();
            __currentTrick = null;

            ReleaseKeysLock();
        }
        inSwitchingTrick = false;
        __finishingTrick = false;
    }
    //
    //  Only virtual here. Redifined in Local and Online
    //
    public virtual void checkSwitch()
    {
        if (AppParams.Instance.logRider)
        {
            Debug.Log("RiderCtrl::checkSwitch() - VIRTUAL CALL NOTHING TO DO");
        }
    }

    ///////////////////////////
    //       DISPLAY         //
    ///////////////////////////
    public void updateRiderDisplay(float _dt)
    {
        // Wave-space height and z go to the display first, then the state-specific rotations are
        // applied, and the display and sound update last.
        __riderDisplay.setRiderPosition(y, z);
        if (currentState == YRRiderState.TAKE_OFF)
        {
            UpdateDisplayTakeOff(_dt);
        }
        else if (currentState == YRRiderState.NEW_TAKE_OFF)
        {
            UpdateDisplayNewTakeOff();
        }
        else if (currentState == YRRiderState.ON_WAVE)
        {
            UpdateDisplayOnWave(_dt);
        }
        else if (currentState == YRRiderState.PADDLING)
        {
            UpdateDisplayPaddling();
        }
        else if (currentState == YRRiderState.FLOATER)
        {
            UpdateDisplayFloater();
        }
        else if (currentState == YRRiderState.IN_AIR)
        {
            UpdateDisplayInAir(_dt);
        }

        __riderDisplay.update(_dt);

        YRSummerSound.Instance.Rider_Update();
    }

    /// <summary>
    /// Over __takeOffLength the shown heading lerps from the raw heading to the compressed one,
    /// ((rotationY - base) / max_up) * 20 + base, so the board shows at most 20 degrees of up
    /// angle. Going right at 130 with max_up 40, it ends at 110. __dtTakeOff grows only here, and
    /// it also drives the advance factor in UpdateOnWavePosition.
    /// </summary>
    protected void UpdateDisplayTakeOff(float _dt)
    {
        __dtTakeOff += _dt;

        if (__dtTakeOff <= __takeOffLength)
        {
            float newRot;
            if (isGoingLeft)
            {
                newRot = ((rotationY - 270) / getParam("rider_angle_max_up")) * 20 + 270;
            }
            else
            {
                newRot = ((rotationY - 90) / getParam("rider_angle_max_up")) * 20 + 90;
            }

            float factLerp = __dtTakeOff / __takeOffLength;

            float interpoRot = Mathf.Lerp(rotationY, newRot, factLerp);

            __riderDisplay.setRotations(rotationX, interpoRot, rotationZ, rotationY);
        }
        else
        {
            float newRot;
            if (isGoingLeft)
            {
                newRot = ((rotationY - 270) / getParam("rider_angle_max_up")) * 20 + 270;
            }
            else
            {
                newRot = ((rotationY - 90) / getParam("rider_angle_max_up")) * 20 + 90;
            }

            __riderDisplay.setRotations(rotationX, newRot, rotationZ, rotationY);
        }
    }

    protected void UpdateDisplayNewTakeOff()
    {
        __riderDisplay.setRotations(rotationX, rotationY, rotationZ, rotationY);
    }

    /// <summary>
    /// Normal riding: unless keys are locked or the rider is in the tube, the acceleration and
    /// stall blends and the up/down animation weights follow the input flags and the heading.
    /// Outside take-off the shown heading is compressed to 20 degrees of up range. Cutbacks,
    /// switching tricks and landings use the other branch.
    /// </summary>
    protected void UpdateDisplayOnWave(float _dt)
    {
        if (!inSwitchingTrick && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2 && !__landing)
        {
            float newRot = rotationY;

            if (!__keysLocked && !__isInTubePos)
            {
                if (__isSpeedingUp)
                {
                    // Compression weight for the acceleration pose is the absolute x speed over
                    // speed_max, amplified by 10 for the blend.
                    float factCompr = Mathf.Abs(getSignedXSpeed()) / getMaxSpeed();
                    __riderDisplay.animCtrl.SpeedUp(factCompr);
                    __riderDisplay.BlendAnim(getName("pose_acceleration"), factCompr * 10.0f);
                }
                else
                {
                    __riderDisplay.BlendAnim(getName("pose_acceleration"), 0.0f);
                    __riderDisplay.animCtrl.StopSpeedUp();
                }

                if (__isSlowingDown)
                {
                    __riderDisplay.BlendAnim(getName("pose_stall"), 10f);
                    __riderDisplay.animCtrl.SlowDown(10f);
                }
                else
                {
                    __riderDisplay.BlendAnim(getName("pose_stall"), 0.0f);
                    __riderDisplay.animCtrl.StopSlowDown();
                }

                if (isGoingLeft)
                {
                    if (newRot - 270 > 0)
                    {
                        float value = (newRot - 270) / getParam("rider_angle_max_down");
                        __riderDisplay.animCtrl.GoDown(value);
                    }
                    else
                    {
                        float value = (newRot - 270) / -getParam("rider_angle_max_up");
                        __riderDisplay.animCtrl.GoUp(value);
                    }
                }
                else
                {
                    if (newRot - 90 > 0)
                    {
                        float value = (newRot - 90) / getParam("rider_angle_max_up");
                        __riderDisplay.animCtrl.GoUp(value);
                    }
                    else
                    {
                        float value = (newRot - 90) / -getParam("rider_angle_max_down");
                        __riderDisplay.animCtrl.GoDown(value);
                    }
                }
            }

            if (!__isTakeOff)
            {
                if (isGoingLeft)
                {
                    newRot = ((newRot - 270) / getParam("rider_angle_max_up")) * 20 + 270;
                }
                else
                {
                    newRot = ((newRot - 90) / getParam("rider_angle_max_up")) * 20 + 90;
                }
            }

            __riderDisplay.setRotations(rotationX, newRot, rotationZ, rotationY);

            if (__toutdroit)
            {
                __riderDisplay.setRotations(rotationX, rotationY, rotationZ, rotationY);

                if (!__isInTubePos)
                {
                    __riderDisplay.goToPose(getName("glisse"));
                }
            }
        }
        else
        {
            if (!__landing && (__inCutBack || isFinishingCutBack))
            {
                __riderDisplay.setRotations(rotationX, rotationY, rotationZ, rotationY);
            }
            else if (!__landing && __finishingCutBack2)
            {
                // OPTION POUR FORCER LES DROITS A LA FIN DE CUT
                if (__sensRotCutBack > 0 && rotationY >= __destRotCutBack)
                {
                    // Reaching the destination ends the back-reached finish: the heading snaps,
                    // the acceleration pose plays, the speed-up flag is set and the cutback spray
                    // stops.
                    rotationY = __destRotCutBack;
                    __riderDisplay.goToPose(getName("accel_idle"));
                    __isSpeedingUp = true;
                    __finishingCutBack2 = false;
                    if (GERBES_ACTIVEES)
                    {
                        __cutbackGerbesManager.stop();
                    }
                }
                else if (__sensRotCutBack < 0 && rotationY <= __destRotCutBack)
                {
                    rotationY = __destRotCutBack;
                    __riderDisplay.goToPose(getName("accel_idle"));
                    __isSpeedingUp = true;
                    __finishingCutBack2 = false;
                    if (GERBES_ACTIVEES)
                    {
                        __cutbackGerbesManager.stop();
                    }
                }


                __riderDisplay.setRotations(rotationX, rotationY, rotationZ, rotationY);

                // The return rotation speed is lerped between rotation_speed_cut_back_min and max
                // by speed / speed_max, in the direction of __sensRotCutBack.
                float normalizedSpeed = Mathf.Abs(speed / getParam("speed_max"));
                rotationY += Mathf.Lerp(
                    getParam("rotation_speed_cut_back_min"), getParam("rotation_speed_cut_back_max"),
                    normalizedSpeed) * _dt * __sensRotCutBack;
                rotationY = rotationY % 360;
            }
            else if (inSwitchingTrick)
            {
                __riderDisplay.setRotationsSlide(rotationX, rotationY, rotationZ, rotationY,
                    290);
            }
            else if (__landing)
            {
                // The landing blend mirrors the take-off blend over __recepLength, then clears
                // __landing.
                __dtRecep += _dt;
                if (__dtRecep <= __recepLength)
                {
                    float newRot;
                    if (isGoingLeft)
                    {
                        newRot = ((rotationY - 270) / getParam("rider_angle_max_up")) * 20 + 270;
                    }
                    else
                    {
                        newRot = ((rotationY - 90) / getParam("rider_angle_max_up")) * 20 + 90;
                    }
                    float factLerp = __dtRecep / __recepLength;
                    float interpoRot = Mathf.Lerp(rotationY, newRot, factLerp);
                    __riderDisplay.setRotations(rotationX, interpoRot, rotationZ, rotationY);
                }
                else
                {
                    float newRot;
                    if (isGoingLeft)
                    {
                        newRot = ((rotationY - 270) / getParam("rider_angle_max_up")) * 20 + 270;
                    }
                    else
                    {
                        newRot = ((rotationY - 90) / getParam("rider_angle_max_up")) * 20 + 90;
                    }
                    __riderDisplay.setRotations(rotationX, newRot, rotationZ, rotationY);
                    __landing = false;
                }
            }
        }
    }

    /// <summary>
    /// Blends the orientation from the one captured at launch to a pure yaw of predictedRotY, by dt
    /// / predictedDt clamped to 0..1; halfway through the predicted flight it is halfway there.
    /// </summary>
    protected void UpdateDisplayInAir(float _dt)
    {
        float normTimeInter_1 = 0;

        Quaternion newQuaternion;
        if (__currentAir.dt < normTimeInter_1)
        {
            newQuaternion = Quaternion.identity;
        }
        else
        {
            float patternQuat = (__currentAir.dt - normTimeInter_1) / (__currentAir.predictedDt - normTimeInter_1);
            newQuaternion = new Quaternion();
            newQuaternion.eulerAngles = new Vector3(0, __currentAir.predictedRotY, 0);
            patternQuat = Mathf.Clamp01(patternQuat);
            newQuaternion = Quaternion.Lerp(__currentAir.realQuaternion, newQuaternion, patternQuat);
        }

        __riderDisplay.setQuaternion(newQuaternion);
    }

    protected void UpdateDisplayPaddling()
    {
        __riderDisplay.setRotationsPaddling(rotationX, rotationY, rotationZ);
    }

    protected void UpdateDisplayFloater()
    {
        __riderDisplay.setRotations(0, rotationY, 0, rotationY);
    }

    ///////////////////
    //     STATES    //
    ///////////////////
    protected void updateState()
    {
        // Only the on-wave and in-air states have transition checks; the other states change
        // through input methods.
        if (currentState == YRRiderState.ON_WAVE)
        {
            UpdateOnWaveState();
        }
        else if (currentState == YRRiderState.IN_AIR)
        {
            UpdateInAirState();
        }
    }

    ///////////////////
    //    BALANCE    //
    ///////////////////
    protected void updateBalance(float _dt)
    {
        // Accumulates this frame's balance change, applies the instant-zero rules, then checks for
        // a fall. The gain of coef_gain_equilibre per second applies only on the wave, outside the
        // foam-lip case, with no trick and no cutback.
        float deltaBalance = 0f;
        float balanceGain = 0f;
        float tubeLoss = 0f;
        float slowLoss = 0f;

        if (currentState == YRRiderState.ON_WAVE)
        {
            if (currentArea != YRWaveArea.FOAM_AREA || !(__currentColomnData.stateAndTime >= 5f))
            {
                if (__currentTrick == null)
                {
                    if (!__inCutBack)
                    {
                        balanceGain += getParam("coef_gain_equilibre") * _dt;
                    }
                    deltaBalance += balanceGain;
                }
            }
        }

        // Below speed_low_limit the loss is a percentage of the current balance that grows as
        // speed drops: factor = rate * (1 + (limit - speed) / limit). With a rate of 10 per
        // second, a 0.02 s frame, limit 5 and speed 2.5, the factor is 0.3 and a balance of 80
        // loses 0.24.
        if (speed < getParam("speed_low_limit"))
        {
            float lossRate = getParam("equilibre_perte_ralenti") * _dt;
            float lossFactor = lossRate + (getParam("speed_low_limit") - speed) * lossRate / getParam("speed_low_limit");
            slowLoss = -__balance * lossFactor * 0.01f;
            deltaBalance += slowLoss;
        }

        if (currentState == YRRiderState.ON_WAVE && currentArea == YRWaveArea.TUBE_AREA)
        {
            // The tube loss per second is deepness raised to coef_profondeur_perte_equilibre_tube,
            // times tube_perte_equilibre, reduced by BOOST_TUBE percent. Deepness 0.5 with
            // exponent 2 and rate 40 loses 10 per second.
            float deepness = getTubeDeepness();
            if (gameplayBoosters.BOOST_TUBE > 0f)
            {
                OnUseTubeBooster();
            }

            float inverseBoostFactor = 1f - Mathf.Max(0f, gameplayBoosters.BOOST_TUBE) * 0.01f;
            if (AppParams.Instance.logSkills)
            {
                Debug.Log("Boost TUBE : " + gameplayBoosters.BOOST_TUBE + ", Tube balance loss boostFactor : " + inverseBoostFactor);
            }

            float tubeBalanceLoss = Mathf.Pow(deepness, getParam("coef_profondeur_perte_equilibre_tube"))
                * getParam("tube_perte_equilibre") * inverseBoostFactor;
            tubeLoss = -tubeBalanceLoss * _dt;
            deltaBalance += tubeLoss;
        }

        // A column of height 0.4 or less under a rider on the wave zeroes the balance.
        if (currentState == YRRiderState.ON_WAVE)
        {
            float height = __currentColomnData.height;
            if (height <= 0.4f)
            {
                __balance = 0f;
                Debug.LogWarning("Should Fall");
            }
        }

        // A break front under 1 zeroes the balance in every state.
        if (__waveCtrl.getYDeferlement() < 1f)
        {
            __balance = 0f;
            Debug.LogWarning("Should Fall");
        }

        // While paddling, the balance is zeroed once the break front is below the break end at the
        // rider's x.
        if (currentState == YRRiderState.PADDLING)
        {
            float endBreaking = __waveCtrl.getWave().getEndBreaking(x);
            if (__waveCtrl.getYDeferlement() < endBreaking)
            {
                __balance = 0f;
                if (AppParams.Instance.logRider)
                {
                    Debug.LogWarning("Should Fall");
                }
                YRVoiceOverManager.PlayEvent("fall_dumb");
            }
        }

        // Both side margins zero the balance, whatever the state.
        if (x <= X_MIN)
        {
            __balance = 0f;
        }

        if (x >= __waveCtrl.getWaveModel().getWidth() - X_MIN)
        {
            __balance = 0f;
        }

        // The fall test also looks at the balance before the delta, so a balance zeroed by the
        // rules above cannot be rescued by this frame's gain. The result is capped at 100.
        float previousBalance = __balance;
        __balance += deltaBalance;
        __balance = Mathf.Min(__balance, 100f);

        if (__balance <= 0f || previousBalance <= 0f)
        {
            // A tube fall also shows the tube fail score for 2 s and plays its own voice cue;
            // every other fall records BALANCE as the exit reason.
            if (currentState == YRRiderState.ON_WAVE && currentArea == YRWaveArea.TUBE_AREA)
            {
                fall("TUBE");
                UITubeInfo.Instance.DisplayFailScoreAndHide(2f);
                YRVoiceOverManager.PlayEvent("fall_tube");
            }
            else
            {
                fall();
                YREngineController.Instance.engine.__run.exitReason = "BALANCE";
            }
        }
    }

    /////////////////////
    //     PARTICLES   //
    /////////////////////
    private void UpdateParticles(float _dt)
    {
        UpdateParticlesGerbes(_dt);
        UpdateParticlesTrail(_dt);
    }

    private void UpdateParticlesGerbes(float _dt)
    {
        if (GERBES_ACTIVEES)
        {
            __gerbesManager.update(this, __waveCtrl, _dt);
            __cutbackGerbesManager.update(this, __waveCtrl, _dt);

            __recepGerbesManager.update(__waveCtrl, _dt, 0f);
            __jumpGerbesManager.update(__waveCtrl, _dt, 0f);
        }
    }

    private void UpdateParticlesTrail(float _dt)
    {
        EmitNewTrailParticles(_dt);

        replaceParticles();
    }

    /// <summary>
    /// Emits one trail particle per call, 5.01 above the rider and 0.2 to its right, while riding.
    /// Paddling or falling clears the trail, and flights and the foam-lip zone emit nothing.
    /// </summary>
    private void EmitNewTrailParticles(float _dt)
    {
        if (currentState == YRRiderState.PADDLING || isFalling())
        {
            lightTrail.ClearParticles();
            return;
        }

        timeEmitter += _dt;

        if (currentState != YRRiderState.IN_AIR && !isFalling())
        {
            if (__currentColomnData.stateAndTime >= 5.0f && currentArea == YRWaveArea.FOAM_AREA)
            {
                return;
            }

            Transform riderTransform = __riderDisplay.get3DObject().transform;

            Vector3 pos = riderTransform.position + (Vector3.up * 5.01f) + (riderTransform.right * 0.2f);

            lightTrail.Emit(pos,
                Vector3.up * 0.2f,
                0.08f, 1.0f, Color.white,
                ((float)UnityEngine.Random.value * 360f),
                ((float)UnityEngine.Random.value * 10f));
        }
    }

    private void DestroyDeadTrailParticles()
    {
        Particle[] particles = lightTrail.particles;

        for (int i = 0; i < particles.Length; i++)
        {
            Vector3 newPos = particles[i].position - (Vector3.up * 5.0f);

            YRQuadFace3D newFace = __waveCtrl.GetProjectedFace(newPos + (Vector3.up * 0.1f));
            if (newFace == null)
            {
                particles[i].energy = 0;
            }
            else if (Input.GetKey(KeyCode.H))
            {
                newPos.z = newFace.GetPositionOnPlane(newPos + (Vector3.up * 0.1f)).z;
                particles[i].position = newPos;
            }

            lightTrail.particles = particles;
        }
    }

    /// <summary>
    /// Scratch array reused by replaceParticles.
    /// </summary>
    Particle[] ps;
    /// <summary>
    /// Keeps the trail particles on the wave. Each position is lowered 5 units into wave-model
    /// space, the face under it is found, and x is set to that face's plane minus 0.15 before the
    /// particle is raised back. A particle with no face gets energy 0, which ends it in the legacy
    /// particle system. While H is held, positions are left unchanged.
    /// </summary>
    public void replaceParticles()
    {
        Vector3 pos = Vector3.zero;
        ps = lightTrail.particles;
        for (int i = 0; i < ps.Length; i++)
        {
            Particle p = ps[i];

            pos = p.position;
            Vector3 waveModelPos = pos - (Vector3.up * 5.0f);

            YRQuadFace3D newFace = __waveCtrl.GetProjectedFace(waveModelPos + (Vector3.up * 0.1f));
            if (newFace == null)
            {
                p.energy = 0;
            }
            else if (!Input.GetKey(KeyCode.H))
            {
                waveModelPos.x = newFace.GetPositionOnPlane(waveModelPos + (Vector3.up * 0.1f)).x - 0.15f;

                p.position = waveModelPos + (Vector3.up * 5.0f);
            }

            ps[i] = p;
        }
        lightTrail.particles = ps;
    }

    ///////////////////////
    //    CUTBACK        //
    ///////////////////////
    public void goLeft(bool _isKeyboard)
    {
        // While paddling, starts a take-off with direction -1, which sets isGoingLeft to false. On
        // the wave with keyboard input it accelerates when isGoingLeft is false.
        if (AppParams.Instance.logDeprecated)
        {
            Debug.Log("DEPRECATED ??");
        }
        if (!__keysLocked)
        {
            if (currentState == YRRiderState.PADDLING)
            {
                bool newTakeOff = Input.GetKey(KeyCode.LeftShift)
                    || InputManager.Instance.takeOffBottomKeyIsDown;
                GoOnWave(-1f, newTakeOff);
            }
            else if (_isKeyboard && currentState == YRRiderState.ON_WAVE && !isGoingLeft
                    && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2
                    )
            {
                speedUp();
            }
        }
    }

    public void stopGoLeft()
    {
        if (currentState == YRRiderState.ON_WAVE && !isGoingLeft)
        {
            stopSpeedUp();
        }
    }

    /// <summary>
    /// Mirror of goLeft: while paddling it takes off with direction 1, and on the wave with
    /// keyboard input it accelerates when isGoingLeft is true.
    /// </summary>
    public void goRight(bool _isKeyboard)
    {
        if (!__keysLocked)
        {
            if (currentState == YRRiderState.PADDLING)
            {
                bool newTakeOff = Input.GetKey(KeyCode.LeftShift)
                    || InputManager.Instance.takeOffBottomKeyIsDown;
                GoOnWave(1f, newTakeOff);
            }
            else if (_isKeyboard && currentState == YRRiderState.ON_WAVE && isGoingLeft
                    && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2
                    )
            {
                speedUp();
            }
        }
    }

    public void stopGoRight()
    {
        if (currentState == YRRiderState.ON_WAVE && isGoingLeft)
        {
            stopSpeedUp();
        }
    }

    /// <summary>
    /// Turns the heading during take-off by rotation_speed * angle per second: increasing going
    /// right, decreasing going left. Take-off ends once the heading passes seuilAngleTakeOff, or
    /// its bottom variant, mirrored to 360 minus it going left. With a threshold of 100 it ends
    /// above 100 going right, or below 260 going left.
    /// </summary>
    public void goUpTakeOff(float angle, float _dt)
    {
        if (!__keysLocked && !__isInTubePos && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2)
        {
            if (__isTakeOff)
            {
                if (!isGoingLeft)
                {
                    rotationY = rotationY + getParam("rotation_speed") * angle * _dt;
                    float __seuilAngleTakeOff = takeOffConfigs.seuilAngleTakeOff;
                    if (__isBottomTakeOff)
                    {
                        __seuilAngleTakeOff = takeOffConfigs.seuilAngleBottomTakeOff;
                    }
                    if (rotationY > __seuilAngleTakeOff)
                    {
                        __isTakeOff = false;
                        __isBottomTakeOff = false;
                        __riderDisplay.animCtrl.EndTakeOff();
                    }
                }
                else
                {
                    rotationY = rotationY - getParam("rotation_speed") * angle * _dt;
                    // Normalises the heading to [0, 360) so the comparison with the mirrored
                    // threshold holds.
                    rotationY = rotationY % 360;
                    if (rotationY < 0)
                    {
                        rotationY = rotationY + 360;
                    }
                    float __seuilAngleTakeOff = 360 - takeOffConfigs.seuilAngleTakeOff;
                    if (__isBottomTakeOff)
                    {
                        __seuilAngleTakeOff = 360 - takeOffConfigs.seuilAngleBottomTakeOff;
                    }
                    if (rotationY < __seuilAngleTakeOff)
                    {
                        __isTakeOff = false;
                        __isBottomTakeOff = false;
                        __riderDisplay.animCtrl.EndTakeOff();
                    }
                }
            }
        }
    }

    public void goUp(float _dt)
    {
        if (__isTakeOff)
        {
            return;
        }

        if (!__keysLocked && !__isInTubePos && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2)
        {
            if (currentState == YRRiderState.ON_WAVE)
            {
                __isGoingUp = true;
                __isGoingDown = false;
                changeRotation(1, _dt);
            }
            else if (currentState == YRRiderState.NEW_TAKE_OFF)
            {
                if (!isGoingLeft)
                {
                    rotationY = rotationY + getParam("rotation_speed") * _dt;
                    // Within 0.2 s of rotation at rotation_speed before the base, the turn_front
                    // pose blends into pose_normal. With rotation_speed 100 the threshold is 70,
                    // and at a heading of 80 the blend is 10 / 20 = 0.5. Reaching 90 switches to
                    // ON_WAVE.
                    float seuilAngleNewTakeOff = 90 - 0.2f * getParam("rotation_speed");
                    if (rotationY > 90)
                    {
                        rotationY = 90;
                        currentState = YRRiderState.ON_WAVE;
                    }
                    else if (rotationY > seuilAngleNewTakeOff)
                    {
                        float factInterpoTO = Mathf.Abs(rotationY - seuilAngleNewTakeOff) / (90 - seuilAngleNewTakeOff);

                        __riderDisplay.goToCalculatedPose(getName("turn_front"), "pose_normal", factInterpoTO);
                    }
                }
                else
                {
                    rotationY = rotationY - getParam("rotation_speed") * _dt;
                    if (rotationY < 0)
                    {
                        rotationY = rotationY + 360;
                    }
                    float seuilAngleNewTakeOff = 270 + 0.2f * getParam("rotation_speed");
                    if (rotationY < 270)
                    {
                        rotationY = 270;
                        currentState = YRRiderState.ON_WAVE;
                    }
                    else if (rotationY < seuilAngleNewTakeOff)
                    {
                        float factInterpoTO = Mathf.Abs(rotationY - seuilAngleNewTakeOff) / (seuilAngleNewTakeOff - 270);
                        __riderDisplay.goToCalculatedPose(getName("turn_front"), getName("pose_normal"), factInterpoTO);
                    }
                }
            }
        }
    }

    public void goDown(float _dt)
    {
        if (__isTakeOff)
        {
            return;
        }

        if (!__keysLocked && !__isInTubePos && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2 && currentState == YRRiderState.ON_WAVE)
        {
            __isGoingDown = true;
            __isGoingUp = false;
            changeRotation(-1, _dt);
        }
    }

    /// <summary>
    /// Without input, the heading drifts at 100 degrees per second until it is at least 290 going
    /// left, or at most 70 going right.
    /// </summary>
    public void goNeutral(float _dt)
    {
        if (!__isTakeOff)
        {
            if (isGoingLeft)
            {
                if (rotationY < 290)
                {
                    rotationY = rotationY + 100 * _dt;
                }
            }
            else
            {
                if (rotationY > 70)
                {
                    rotationY = rotationY - 100 * _dt;
                }
            }
        }
    }

    public void stopGoingUp()
    {
        if (__isGoingUp)
        {
            __isGoingUp = false;
        }
    }

    public void stopGoingDown()
    {
        if (__isGoingDown)
        {
            __isGoingDown = false;
        }
    }

    /// <summary>
    /// Called each frame the cutback input is held on the wave. The first call initialises the
    /// cutback and its FSM; every call then updates the FSM and rotates the heading away from the
    /// direction of travel.
    /// </summary>
    public void CutBack(float value, float _dt)
    {
        if (currentState == YRRiderState.ON_WAVE &&
            !__keysLocked && !__isInTubePos && !__isTakeOff &&
            !__finishingCutBack2)
        {
            if (!__inCutBack)
            {
                InitCutback();
                InitCutbackFSM();
            }

            UpdateCutbackFSM(_dt);

            if (!isGoingLeft)
            {
                CutbackRight(value, _dt);
            }
            else
            {
                CutbackLeft(value, _dt);
            }
        }
    }

    /// <summary>
    /// Clears the speed and turn flags and the cutback markers, starts the spray, and registers a
    /// new scored step trick.
    /// </summary>
    public void InitCutback()
    {
        __isGoingDown = false;
        __isGoingUp = false;
        __isSlowingDown = false;
        __isSpeedingUp = false;

        isFinishingCutBack = false;
        __finishingCutBack2 = false;
        __cutBackLimitPassed = false;

        cutbackTopReached = false;
        cutbackVerticalReached = false;
        cutbackBackReached = false;
        cutbackReverseNeeded = false;

        // The carve starts from the heading the display actually shows, not from the logical one.
        rotationY = __riderDisplay.getRealRotations().y;

        __inCutBack = true;

        if (GERBES_ACTIVEES)
        {
            __cutbackGerbesManager.start();
        }

        // NEW STEP TRICKS
        currentStepTrick = new YRStepTrick(YRTrickName.CUTBACK_BODYBOARD, "Cutback", stepTrickScoreConfigs.cutbackConfig);
        currentStepTrick.SetTimingValues(this);

        __scoreManager.ProcessStepTrick(currentStepTrick);

        __riderDisplay.animCtrl.CutBack();
    }

    /// <summary>
    /// Going right, the heading decreases from about 90 at a rate lerped between vitesseRotationMin
    /// and vitesseRotationMax by speed / speed_max, until the FSM's BackReached is set. C# % keeps
    /// the sign, so the heading runs negative past 0. Above speed 3, speed drops by value *
    /// cutback_perte_vitesse per second, floored at 1.
    /// </summary>
    private void CutbackRight(float value, float _dt)
    {
        float normalizedSpeed = Mathf.Abs(speed / getParam("speed_max"));
        if (!cutbackFSM.GetBool("BackReached"))
        {
            rotationY -= Mathf.Lerp(cutbackConfigs.vitesseRotationMin, cutbackConfigs.vitesseRotationMax,
            normalizedSpeed) * _dt;
            rotationY = rotationY % 360;
        }
        UICutbackInfo.Instance.Show();
        UICutbackInfo.Instance.SetCutbackAngle(rotationY, false);

        __sensRotCutBack = -1f;
        if (speed > 3)
        {
            speed -= value * _dt * getParam("cutback_perte_vitesse");
            speed = Mathf.Max(1, speed);
        }

        // After the top, the speed check fires at 45 or below, and the full cutback at -45 or
        // below once the vertical was reached.
        if (cutbackTopReached)
        {
            if (!cutbackSpeedCheckReached && rotationY <= 45)
            {
                cutbackSpeedCheckReached = true;
                Debug.Log("CB R - SPEED CHECK");
            }

            if (cutbackVerticalReached && cutbackSpeedCheckReached && !cutbackFullReached && rotationY <= -45)
            {
                cutbackFullReached = true;
                Debug.Log("CB R - FULL CB");
            }
        }


        // Tested from the deepest angle upward, so only one marker fires per call. The back at
        // -angleToBack releases the cutback automatically, the vertical at 0 fires once and
        // replays the cutback animation, and the top fires at angleToTop.
        if (rotationY <= -cutbackConfigs.angleToBack)
        {
            if (AppParams.Instance.logCutback)
            {
                Debug.Log("CB - RIGHT - Back Reached");
            }
            cutbackFSM.SetBool("BackReached", true);
            cutbackBackReached = true;

            // AUTO RELEASE CUTBACK
            StopCutBack(_dt);
        }
        else if (rotationY <= 0 && !__cutBack2ndPart)
        {
            if (AppParams.Instance.logCutback)
            {
                Debug.Log("CB - RIGHT - Vertical Reached");
            }
            cutbackFSM.SetBool("VerticalReached", true);
            cutbackVerticalReached = true;
            __cutBack2ndPart = true;
            __riderDisplay.animCtrl.CutBack();
        }
        else if (rotationY <= cutbackConfigs.angleToTop && !cutbackTopReached)
        {
            if (AppParams.Instance.logCutback)
            {
                Debug.Log("CB - RIGHT - Top Reached");
            }

            cutbackFSM.SetBool("TopReached", true);
            cutbackTopReached = true;
        }
    }

    /// <summary>
    /// Mirror of CutbackRight going left: the heading increases from about 270 and wraps from 360
    /// to 0. Here the speed loss is cutback_perte_vitesse per second, not scaled by value.
    /// </summary>
    private void CutbackLeft(float value, float _dt)
    {
        float normalizedSpeed = Mathf.Abs(speed / getParam("speed_max"));

        if (!cutbackFSM.GetBool("BackReached"))
        {
            rotationY += Mathf.Lerp(cutbackConfigs.vitesseRotationMin, cutbackConfigs.vitesseRotationMax, normalizedSpeed) * _dt;
            rotationY = rotationY % 360;

        }
        UICutbackInfo.Instance.Show();
        UICutbackInfo.Instance.SetCutbackAngle(rotationY, true);

        __sensRotCutBack = 1f;
        if (speed > 3)
        {
            speed -= _dt * getParam("cutback_perte_vitesse");
            speed = Mathf.Max(1, speed);
        }

        if (cutbackTopReached)
        {
            // After the top, the speed check fires at 315 or more, and the full cutback at 45 or
            // more once the vertical was reached after the wrap.
            if (!cutbackSpeedCheckReached && rotationY >= 315)
            {
                cutbackSpeedCheckReached = true;
                Debug.Log("CB L - SPEED CHECK");
            }

            if (cutbackVerticalReached && cutbackSpeedCheckReached && !cutbackFullReached && rotationY >= 45)
            {
                cutbackFullReached = true;
                Debug.Log("CB L - FULL CB");
            }
        }

        // Top at 360 - angleToTop. The vertical needs the heading to have wrapped into [0, 180)
        // after the top, and the back fires at angleToBack on that side.
        if (rotationY >= 360 - cutbackConfigs.angleToTop && !cutbackTopReached)
        {
            cutbackFSM.SetBool("TopReached", true);
            cutbackTopReached = true;
        }
        else if (cutbackTopReached && rotationY < 180 && rotationY >= 0 && !__cutBack2ndPart)
        {
            cutbackFSM.SetBool("VerticalReached", true);
            cutbackVerticalReached = true;
            __cutBack2ndPart = true;
            __riderDisplay.animCtrl.CutBack();
        }
        else if (cutbackVerticalReached && rotationY < 180 && rotationY >= cutbackConfigs.angleToBack)
        {
            cutbackFSM.SetBool("BackReached", true);
            cutbackBackReached = true;

            // AUTO RELEASE CUTBACK
            StopCutBack(_dt);
        }
    }

    /// <summary>
    /// Called each frame after release, and once by the automatic release. The first call ends the
    /// carve through StopCutBackInCutback, and later calls rotate back until the destination, using
    /// the reverse finish when ReleaseCutBack asked for it. Ignored while keys are locked or in the
    /// tube.
    /// </summary>
    public void StopCutBack(float _dt)
    {
        if (!__keysLocked && !__isInTubePos)
        {
            if (!__inCutBack && !isFinishingCutBack)
            {
                return;
            }
            
            UpdateCutbackFSM(_dt);

            if (__inCutBack && !isFinishingCutBack)
            {
                StopCutBackInCutback(_dt);
            }
            else if (isFinishingCutBack)
            {
                if (!cutbackReverseNeeded)
                {
                    StopCutBackFinishingCutBack(_dt);
                }
                else
                {
                    StopCutBackFinishingReverseCutBack(_dt);
                }
            }
        }
    }

    /// <summary>
    /// Normalises the heading to [0, 360), picks the return destination and flips the rotation
    /// sense. For example, a right cutback released at -30 continues from 330 with a sense of +1.
    /// </summary>
    private void StopCutBackInCutback(float _dt)
    {
        __inCutBack = false;
        __cutBack2ndPart = false;

        rotationY = rotationY % 360;
        if (rotationY < 0)
        {
            rotationY = rotationY + 360;
        }

        if (cutbackBackReached)
        {
            if (AppParams.Instance.logCutback)
            {
                Debug.Log("Rot Y BACK : " + rotationY);
            }
            __finishingCutBack2 = true;
        }
        else
        {
            if (AppParams.Instance.logCutback)
            {
                Debug.Log("Rot Y RELEASE : " + rotationY);
            }
        }

        // Past the vertical, the destination is angleDestinationCutbackEnd, or its reverse
        // variant, mirrored to 360 minus it going left. Before the vertical the rider returns to
        // the base of 270 or 90.
        if (isGoingLeft)
        {
            if (cutbackVerticalReached)
            {
                isFinishingCutBack = true;
                if (!cutbackReverseNeeded)
                {
                    __destRotCutBack = 360.0f - cutbackConfigs.angleDestinationCutbackEnd;
                }
                else
                {
                    __destRotCutBack = 360.0f - cutbackConfigs.angleDestinationReverseCutbackEnd;
                }

                __sensRotCutBack *= -1;
            }
            else
            {
                isFinishingCutBack = true;
                __destRotCutBack = 270f;
                __sensRotCutBack *= -1;
            }

            if (cutbackVerticalReached)
            {
                __cutBackLimitPassed = true;
            }
        }
        else
        {
            if (cutbackVerticalReached)
            {
                isFinishingCutBack = true;
                if (!cutbackReverseNeeded)
                {
                    __destRotCutBack = cutbackConfigs.angleDestinationCutbackEnd;
                }
                else
                {
                    __destRotCutBack = cutbackConfigs.angleDestinationReverseCutbackEnd;
                }

                __sensRotCutBack *= -1;
            }
            else
            {
                isFinishingCutBack = true;
                __destRotCutBack = 90;
                __sensRotCutBack *= -1;
            }

            if (cutbackVerticalReached)
            {
                __cutBackLimitPassed = true;
            }
        }

        if (AppParams.Instance.logCutback)
        {
            Debug.Log((isGoingLeft ? "LEFT" : "RIGHT")
                + " - Finish : " + isFinishingCutBack + ", Dest : " + __destRotCutBack
            + ", New Rot = " + __sensRotCutBack + ", Limit : " + __cutBackLimitPassed);
        }

        // After the speed check, the outcome is cutback_full or speed_check and the future speed
        // and balance are predicted. Without the speed check, or in the foam-lip zone, the step
        // score is cancelled.
        if (cutbackSpeedCheckReached)
        {
            if (cutbackFullReached)
            {
                cutbackFinalState = "cutback_full";
            }
            else
            {
                cutbackFinalState = "speed_check";
            }

            float inverseBoostFactor = 0f;
            if (gameplayBoosters.BOOST_TRICK > 0)
            {
                inverseBoostFactor = 1.0f - Mathf.Max(0, gameplayBoosters.BOOST_TRICK) * 0.01f;
                if (AppParams.Instance.logSkills)
                {
                    Debug.Log("Launch flat trick speed/balance loss boostFactor : " + inverseBoostFactor);
                }

                OnUseTrickBooster();
            }

            float predictedFinalBalanceLoss = currentStepTrick.GetBalanceLoss();
            __futureBalance = __balance - (predictedFinalBalanceLoss * inverseBoostFactor);

            float speedLoss = currentStepTrick.GetSpeedLoss();
            __futureSpeed = speed - (speedLoss * inverseBoostFactor);
        }
        else
        {
            // MANUAL CUTBACK RELEASE IN FOAM - CANCEL TRICK POINTS
            __scoreManager.CancelStepScore(currentStepTrick);
        }

        if (isInFoam())
        {
            __scoreManager.CancelStepScore(currentStepTrick);
        }

        cutbackTopReached = false;
        cutbackVerticalReached = false;
        cutbackBackReached = false;
        cutbackSpeedCheckReached = false;
        cutbackFullReached = false;
    }

    /// <summary>
    /// Rotates at ROTATION_SPEED_FINISHING_CUT_BACK degrees per second in the direction of
    /// __sensRotCutBack, and stops on reaching the destination.
    /// </summary>
    private void StopCutBackFinishingCutBack(float _dt)
    {
        rotationY += (__sensRotCutBack * ROTATION_SPEED_FINISHING_CUT_BACK * _dt);
        rotationY = rotationY % 360;
        if (rotationY < 0)
        {
            rotationY = rotationY + 360;
        }

        // The limit sits 40 degrees before the destination in the rotation sense; a destination of
        // 60 with sense +1 gives 20.
        float __limitCutBackAngle =
            (__destRotCutBack - __sensRotCutBack * 0.2f * ROTATION_SPEED_FINISHING_CUT_BACK);
        if (__limitCutBackAngle < 0)
        {
            __limitCutBackAngle = __limitCutBackAngle + 360;
        }


        // The 180 bound keeps a rotation that still has to wrap from stopping early. A right
        // cutback released at 330 with destination 60 must pass through 0 before the test (at or
        // above 60 and at most 180) can succeed.
        if (__sensRotCutBack > 0 && rotationY >= __destRotCutBack && rotationY <= 180)
        {
            rotationY = __destRotCutBack;
            isFinishingCutBack = false;
            if (GERBES_ACTIVEES)
            {
                __cutbackGerbesManager.stop();
            }
            rotationY = __destRotCutBack;

            Debug.Log("Stop CutBack " + __destRotCutBack);
            __riderDisplay.animCtrl.StopCutBack();
            cutbackFSM.SetBool("RotationEndReached", true);

            UICutbackInfo.Instance.HideWhenReady(1);
        }
        else if (!__cutBackLimitPassed && __sensRotCutBack > 0 && rotationY >= __limitCutBackAngle &&
           rotationY <= 180)
        {
            __cutBackLimitPassed = true;
        }

        if (__sensRotCutBack < 0 && rotationY <= __destRotCutBack && rotationY >= 180)
        {
            rotationY = __destRotCutBack;
            isFinishingCutBack = false;
            if (GERBES_ACTIVEES)
            {
                __cutbackGerbesManager.stop();
            }
            rotationY = __destRotCutBack;

            if (AppParams.Instance.logCutback)
            {
                Debug.Log("Stop CutBack, angle " + __destRotCutBack);
            }
            __riderDisplay.animCtrl.StopCutBack();
            UICutbackInfo.Instance.HideWhenReady(1);
            cutbackFSM.SetBool("RotationEndReached", true);
        }
        else if (!__cutBackLimitPassed && __sensRotCutBack < 0 && rotationY <= __limitCutBackAngle &&
           rotationY >= 180)
        {
            __cutBackLimitPassed = true;
        }

        // Once the return ends, the step trick is validated with its outcome, ended unless it was
        // cancelled or the rider is falling, and the FSM is reset for the next cutback.
        if (!isFinishingCutBack)
        {
            Debug.Log("FINISH NOW UPDATE SCORE");
            __scoreManager.ValidateStepTrick(currentStepTrick, cutbackFinalState);
            if (!currentStepTrick.cancelled && !isFalling())
            {
                __scoreManager.EndStepTrick(currentStepTrick);
            }
            
            ResetCutbackFSM();
        }
    }

    /// <summary>
    /// Rotates against __sensRotCutBack at twice the finishing speed, 400 degrees per second, until
    /// the reverse destination; there it clears cutbackReverseNeeded and ends the cutback
    /// animation.
    /// </summary>
    private void StopCutBackFinishingReverseCutBack(float _dt)
    {
        rotationY -= (__sensRotCutBack * 2 * ROTATION_SPEED_FINISHING_CUT_BACK * _dt);
        rotationY = rotationY % 360;
        if (rotationY < 0)
        {
            rotationY = rotationY + 360;
        }

        if (__sensRotCutBack > 0 && rotationY <= __destRotCutBack && rotationY < 180)
        {
            rotationY = __destRotCutBack;
            isFinishingCutBack = false;
            if (GERBES_ACTIVEES)
            {
                __cutbackGerbesManager.stop();
            }
            rotationY = __destRotCutBack;

            Debug.Log("Stop Right Reverse CutBack " + __destRotCutBack);
            cutbackReverseNeeded = false;
            __riderDisplay.animCtrl.StopCutBack();
            cutbackFSM.SetBool("RotationEndReached", true);

            UICutbackInfo.Instance.HideWhenReady(1);
        }

        if (__sensRotCutBack < 0 && rotationY >= __destRotCutBack && rotationY > 180)
        {
            rotationY = __destRotCutBack;
            isFinishingCutBack = false;
            if (GERBES_ACTIVEES)
            {
                __cutbackGerbesManager.stop();
            }
            rotationY = __destRotCutBack;

            Debug.Log("Stop Left Reverse CutBack " + __destRotCutBack);
            cutbackReverseNeeded = false;
            __riderDisplay.animCtrl.StopCutBack();
            cutbackFSM.SetBool("RotationEndReached", true);

            UICutbackInfo.Instance.HideWhenReady(1);
        }
    }

    /// <summary>
    /// Sets every FSM bool to its idle value. Release starts true, so the FSM reads as released
    /// until UpdateCutbackFSM sees __inCutBack.
    /// </summary>
    public void InitCutbackFSM()
    {
        cutbackFSM.SetBool("Release", true);
        cutbackFSM.SetBool("ReleaseSpecial", false);
        cutbackFSM.SetBool("AngleMax", true);
        cutbackFSM.SetBool("TopReached", false);
        cutbackFSM.SetBool("VerticalReached", false);
        cutbackFSM.SetBool("Start", false);
        cutbackFSM.SetBool("End", false);
        cutbackFSM.SetBool("BackReached", false);
        cutbackFSM.SetBool("RotationEndReached", false);
    }

    /// <summary>
    /// Forces the released state and fires Init so the Animator returns to its entry state.
    /// </summary>
    public void ResetCutbackFSM()
    {
        cutbackFSM.SetBool("Release", true);
        cutbackFSM.SetTrigger("Init");
    }

    /// <summary>
    /// Mirrors the carve into the Animator. While in a cutback, Start is set and Release cleared.
    /// Then layer 0's current state picks the rider animation phase: released states head to the
    /// short, full or reverse end depending on how far the carve got and on ReleaseSpecial, and
    /// held states move to the next phase.
    /// </summary>
    public void UpdateCutbackFSM(float _dt)
    {
        #region STATES MANAGEMENT
        if (__inCutBack)
        {
            cutbackFSM.SetBool("Start", true);
            cutbackFSM.SetBool("Release", false);
        }
        currentCutbackStateInfo = cutbackFSM.GetCurrentAnimatorStateInfo(0);
        currentCutbackTransitionInfo = cutbackFSM.GetAnimatorTransitionInfo(0);
        #endregion

        #region UPDATE STATE
        if (currentCutbackStateInfo.IsName("Start"))
        {
            CBStartPhase(_dt);
            if (cutbackFSM.GetBool("Release"))
            {
                __riderDisplay.animCtrl.SetCutbackPhase("ToShortEnd");
            }
            else
            {
                __riderDisplay.animCtrl.SetCutbackPhase("ToTop");
            }
        }
        else if (currentCutbackStateInfo.IsName("Top"))
        {
            if (cutbackFSM.GetBool("Release"))
            {
                __riderDisplay.animCtrl.SetCutbackPhase("ToShortEnd");
            }
            else
            {
                __riderDisplay.animCtrl.SetCutbackPhase("ToVertical");
            }
        }
        else if (currentCutbackStateInfo.IsName("Vertical"))
        {
            if (cutbackFSM.GetBool("Release"))
            {
                if (cutbackFSM.GetBool("ReleaseSpecial"))
                {
                    __riderDisplay.animCtrl.SetCutbackPhase("ToReverseEnd");
                }
                else
                {
                    __riderDisplay.animCtrl.SetCutbackPhase("ToFullEnd");
                }
            }
            else
            {
                __riderDisplay.animCtrl.SetCutbackPhase("ToBack");
            }
        }
        else if (currentCutbackStateInfo.IsName("Back"))
        {
            if (cutbackFSM.GetBool("ReleaseSpecial"))
            {
                __riderDisplay.animCtrl.SetCutbackPhase("ToReverseEnd");
            }
            else if (cutbackFSM.GetBool("Release"))
            {
                __riderDisplay.animCtrl.SetCutbackPhase("ToFullEnd");
            }
        }
        else if (currentCutbackStateInfo.IsName("ShortRelease"))
        {
        }
        else if (currentCutbackStateInfo.IsName("ReleaseFull"))
        {
        }
        else if (currentCutbackStateInfo.IsName("ReleaseReverse"))
        {
        }
        else if (currentCutbackStateInfo.IsName("Exit"))
        {
            if (AppParams.Instance.logCutback)
            {
                Debug.Log("Cutback Exit");
            }
            CBExitPhase();
        }
        #endregion

        // Keeps this frame's state and transition as the previous ones for the next call.
        lastCutbackStateInfo = currentCutbackStateInfo;
        lastCutbackTransitionInfo = currentCutbackTransitionInfo;
    }

    // Start, Top, Vertical, Back, Released state
    public void ReleaseCutBack(bool special)
    {
        // Marks the release. The special, reverse release is honoured only once VerticalReached is
        // set, and it also sets cutbackReverseNeeded.
        cutbackFSM.SetBool("Release", true);
        if (cutbackFSM.GetBool("VerticalReached"))
        {
            cutbackFSM.SetBool("ReleaseSpecial", special);
            cutbackReverseNeeded = special;
        }
    }

    /// <summary>
    /// Runs on every frame the FSM is in Start, clearing the progress bools so that values from a
    /// previous cutback cannot skip phases.
    /// </summary>
    public void CBStartPhase(float _dt)
    {
        cutbackFSM.SetBool("Start", false);
        cutbackFSM.SetBool("TopReached", false);
        cutbackFSM.SetBool("VerticalReached", false);
        cutbackFSM.SetBool("BackReached", false);
        cutbackFSM.SetBool("ReleaseSpecial", false);
        cutbackFSM.SetBool("RotationEndReached", false);
    }

    public void CBTopPhase(float _dt)
    {
    }

    public void CBBackPhase(float _dt)
    {
    }

    /// <summary>
    /// Clears the progress bools and sets End when the FSM reaches its Exit state.
    /// </summary>
    public void CBExitPhase()
    {
        cutbackFSM.SetBool("TopReached", false);
        cutbackFSM.SetBool("VerticalReached", false);
        cutbackFSM.SetBool("BackReached", false);
        cutbackFSM.SetBool("ReleaseSpecial", false);
        cutbackFSM.SetBool("RotationEndReached", false);
        cutbackFSM.SetBool("End", true);
    }

    ////////////////
    ///  UTILS   ///
    ////////////////
    public void updateFaceAndZ()
    {
        // Runs only while the display is visible, because it projects the rider's world position.
        // When no face lies under the rider, currentFace becomes null and z is left as it was. At
        // height 0, z is the fixed Z0_METERS.
        if (__riderDisplay.IsVisible())
        {
            GameObject rider = get3DObject();

            currentFace = __waveCtrl.GetProjectedFace(rider.transform.position);
            if (currentFace == null)
            {
                return;
            }

            if (y > 0)
            {
                z = currentFace.GetPositionOnPlane(rider.transform.position).x;
            }
            else
            {
                z = YRWaveDisplay.Z0_METERS;
            }
        }
    }

    /// <summary>
    /// Fetches the two columns around x and interpolates the current column between them, using the
    /// wave resolution.
    /// </summary>
    protected void updateColomns()
    {
        __waveCtrl.getColomnsData(x, __columnsData);

        __columnsData[0].computeZonesValues();
        __columnsData[1].computeZonesValues();

        __currentColomnData.computeCurrentColomn(x, __waveCtrl.__currentResol, __columnsData[0], __columnsData[1]);
    }

    /// <summary>
    /// Maps a pose or animation key to a name; the base returns an empty string for every key.
    /// </summary>
    public virtual string getName(string _name)
    {
        return string.Empty;
    }

    public virtual string getCutbackName()
    {
        return string.Empty;
    }

    public virtual string getCutbackEndName()
    {
        return string.Empty;
    }

    public string getTrickScreenName(YRTrickName _index)
    {
        return getTrick(_index).getScreenName();
    }

    public float getSignedXSpeed()
    {
        return __speedX;
    }

    public bool isFalling()
    {
        return __falling;
    }

    /// <summary>
    /// Reads an endpoint filled by initSkillsParams; a missing key throws KeyNotFoundException.
    /// </summary>
    protected float getSkillParam(string _key)
    {
        return __skillsParams[_key];
    }

    ///////////////////////////
    //       TRICKS          //
    ///////////////////////////
    public virtual void setTricks(Dictionary<YRTrickName, YRTrick> _tricks)
    {
        // The NONE entry must exist, or the indexer throws. Its skill weight, clamped to 0..1 by
        // Mathf.Lerp, sets the floater params from their _0 and _100 entries in __params, which
        // initParams therefore has to supply.
        __tricks = _tricks;
        YRTrick _trick_nothing = __tricks[YRTrickName.NONE];
        if (_trick_nothing != null)
        {
            float _skill_nothing = _trick_nothing.getSkill();
            __params["floater_time_max"] = Mathf.Lerp(getParam("floater_time_max_0"), getParam("floater_time_max_0"), _skill_nothing);
            __params["floater_speed_loss"] = Mathf.Lerp(getParam("floater_speed_loss_0"), getParam("floater_speed_loss_100"), _skill_nothing);
            __params["floater_pose_min"] = Mathf.Lerp(getParam("floater_pose_min_0"), getParam("floater_pose_min_100"), _skill_nothing);
        }
    }

    public virtual void initSkillsParams()
    {
        Debug.Log("RIderCtrl::initSkillParams() - VIRTUAL CALL NOTHING TO DO");
    }

    /// <summary>
    /// Throws KeyNotFoundException for an id missing from the dictionary given to setTricks.
    /// </summary>
    public YRTrick getTrick(YRTrickName _id)
    {
        return __tricks[_id];
    }

    /// <summary>
    /// Finds the stretch of wave ahead of the rider where the trick's timing per column reaches
    /// _percent, and returns it as a Vector4: start and end as fractions of NB_COLUMNS clamped to
    /// 0..1, followed by two height bounds. Paddling, or a range pinned at column 0 or at columns
    /// 39 and 40, returns YRWaveShader.NULL.
    /// </summary>
    public Vector4 getZoneForTrick(YRTrickName _idTrick, int _sens, float _percent)
    {
        if (currentState == YRRiderState.PADDLING)
        {
            return YRWaveShader.NULL;
        }

        YRTrick _trick = __tricks[_idTrick];

        float[] _hollows_tmp = __waveCtrl.getHollows();
        float[] _stateAndTimes_tmp = __waveCtrl.getStateAndTimes();

        // The rider's column index is the distance from the wave's minimum x in resolution steps,
        // truncated.
        float _normIndex = (x - __waveCtrl.getMinX()) / __waveCtrl.__currentResol;
        int _colIndex = (int)_normIndex;

        int _new_col_index;
        // The scan direction is +1 going left and -1 otherwise.
        int _updown = isGoingLeft ? 1 : -1;
        if (_updown > 0)
        {
            _new_col_index = 1;
        }
        else
        {
            _new_col_index = YRWaveData.NB_COLUMNS - 1;
        }
        _new_col_index += _updown;

        float swider_x = x + _new_col_index * __waveCtrl.__currentResol;
        float _calc_time_1 = _trick.calculateTimingForColomn(_hollows_tmp[_new_col_index],
                                                             _stateAndTimes_tmp[_new_col_index],
                                                             getTubeDeepness(swider_x));

        // Walks in the scan direction while the timing is below _percent, keeping the index
        // strictly between 0 and NB_COLUMNS - 1.
        while (_calc_time_1 < _percent && (_new_col_index < YRWaveData.NB_COLUMNS - 1 && _new_col_index > 0))
        {
            _new_col_index = _new_col_index + _updown;
            swider_x = x + ((_new_col_index - _colIndex) * __waveCtrl.__currentResol);
            _calc_time_1 = _trick.calculateTimingForColomn(_hollows_tmp[_new_col_index],
                                                           _stateAndTimes_tmp[_new_col_index], getTubeDeepness(swider_x));
        }

        int _b_col_index = _new_col_index;

        swider_x = x + ((_b_col_index - _updown - _colIndex) * __waveCtrl.__currentResol);
        float _calc_time_01 = _trick.calculateTimingForColomn(_hollows_tmp[_b_col_index - _updown],
                                                              _stateAndTimes_tmp[_b_col_index - _updown],
                                                              getTubeDeepness(swider_x));

        float _gapToDo1 = _calc_time_1 - _percent;

        float _nb_col_0;
        if (_calc_time_1 != _calc_time_01)
        {
            _nb_col_0 = _b_col_index - _updown * (_gapToDo1 / (_calc_time_1 - _calc_time_01)) + 1;
        }
        else
        {
            _nb_col_0 = _b_col_index;
        }

        if (_nb_col_0 <= 0 || _nb_col_0 > YRWaveData.NB_COLUMNS)
        {
            _nb_col_0 = _b_col_index;
        }

        // Then walks on while the timing stays at or above _percent; the column before the one
        // where it drops ends the range.
        while (_calc_time_1 >= _percent && (_new_col_index < YRWaveData.NB_COLUMNS - 1 && _new_col_index > 0))
        {
            _new_col_index = _new_col_index + _updown;
            swider_x = x + ((_new_col_index - _colIndex) * __waveCtrl.__currentResol);
            _calc_time_1 = _trick.calculateTimingForColomn(_hollows_tmp[_new_col_index],
                                                           _stateAndTimes_tmp[_new_col_index], getTubeDeepness(swider_x));
        }

        int _currentColTrick = _new_col_index - _updown;
        swider_x = x + ((_currentColTrick - _colIndex) * __waveCtrl.__currentResol);
        float _calc_time_11 = _trick.calculateTimingForColomn(_hollows_tmp[_currentColTrick],
                                                              _stateAndTimes_tmp[_currentColTrick],
                                                              getTubeDeepness(swider_x));

        _gapToDo1 = _calc_time_11 - _percent;

        float _realWorldColEnd;
        if (_calc_time_11 != _calc_time_1)
        {
            _realWorldColEnd = _currentColTrick + _updown * _gapToDo1 / (_calc_time_11 - _calc_time_1);
        }
        else
        {
            _realWorldColEnd = _currentColTrick;
        }

        if (_realWorldColEnd <= 0 || _realWorldColEnd > YRWaveData.NB_COLUMNS)
        {
            _realWorldColEnd = _currentColTrick;
        }

        bool flag = true;

        // The range ends are swapped into ascending order before they are used.
        if (_b_col_index > _currentColTrick)
        {
            int temp_b_col_index = _b_col_index;
            _b_col_index = _currentColTrick;
            _currentColTrick = temp_b_col_index;
        }
        if (_nb_col_0 > _realWorldColEnd)
        {
            float temp_nb_col_0 = _nb_col_0;
            _nb_col_0 = _realWorldColEnd;
            _realWorldColEnd = temp_nb_col_0;
        }

        // A range pinned at these edge pairs yields no zone.
        if (_b_col_index == 0 && (_currentColTrick == -1 || _currentColTrick == 1)
        || _b_col_index == 39 && _currentColTrick == 40)
        {
            flag = false;
        }

        if (flag)
        {
            float posB0 = _stateAndTimes_tmp[_b_col_index];
            float posE0 = _stateAndTimes_tmp[_currentColTrick];
            if (posB0 > YRWaveData.NB_POSES - 1)
            {
                posB0 = YRWaveData.NB_POSES - 1;
            }
            if (posE0 > YRWaveData.NB_POSES - 1)
            {
                posE0 = YRWaveData.NB_POSES - 1;
            }

            // Height band: the mean max-height bone index of the two end columns, times heightOpti
            // minus and plus 0.2 clamped to 0..1. A heightOpti of 1 or more uses fixed bounds
            // instead.
            float maxHeight = (YRMaxHeightBones.getBoneIndex(_hollows_tmp[_b_col_index], posB0)
                + YRMaxHeightBones.getBoneIndex(_hollows_tmp[_currentColTrick], posE0)) / 2f;
            float heightOpti = _trick.getHeightOpti();

            float ratioHMin = heightOpti - 0.2f;
            float ratioHMax = heightOpti + 0.2f;
            ratioHMax = Mathf.Min(ratioHMax, 1f);
            ratioHMin = Mathf.Max(0f, ratioHMin);

            float hMin0 = maxHeight * ratioHMin;
            float hMax0 = maxHeight * ratioHMax;
            if (heightOpti >= 1f)
            {
                hMin0 = 22.800001f;
                hMax0 = 34.2f;
            }

            // Column indexes become fractions of NB_COLUMNS: columns 10 and 20 of 40 give 0.25 and
            // 0.5.
            float _firstRealTime = (float)_b_col_index / YRWaveData.NB_COLUMNS;
            float _secondRealTime = (float)_currentColTrick / YRWaveData.NB_COLUMNS;
            Debug.Log("Checker si le resultat est bien en float : min = " + _firstRealTime + ", max = " + _secondRealTime);
            _firstRealTime = Mathf.Clamp01(_firstRealTime);
            _secondRealTime = Mathf.Clamp01(_secondRealTime);

            // Each height bound h maps to (50 - h) * 0.05, so the higher bound gives the smaller
            // value: h = 20 gives 1.5.
            Vector4 _zone = new Vector4(_firstRealTime, _secondRealTime, (50f - hMax0) * 0.05f, (50f - hMin0) * 0.05f);

            return _zone;
        }

        return YRWaveShader.NULL;
    }

    public GameObject get3DObject()
    {
        return __riderDisplay.get3DObject();
    }

    public bool isInTubePosition()
    {
        return __isInTubePos;
    }

    /// <summary>
    /// Includes the back-reached finish, but not the ordinary return rotation.
    /// </summary>
    public bool isInCutBack()
    {
        return __inCutBack || __finishingCutBack2;
    }

    public float getSensCutback()
    {
        return __sensRotCutBack;
    }

    /// <summary>
    /// Returns a blend value between -1 and 1 from the heading and the two direction flags. Outside
    /// cutbacks and switching tricks it is a constant for each flag pair: -1, 1, 0 or 0.
    /// </summary>
    public float getCutbackCoef()
    {
        float retVal = 0f;
        // The heading is folded into -180..180 and mapped linearly over -45..45, clamped to the
        // pair's range. For example, isGoingLeft without isGoingLeftCamera at heading 0 gives -1 +
        // 0.5 = -0.5.
        float yAbsolute = rotationY;
        if (yAbsolute > 180f)
        {
            yAbsolute -= 360f;
        }

        if (isGoingLeft && !isGoingLeftCamera)
        {
            if (__inCutBack || isFinishingCutBack || inSwitchingTrick || __finishingCutBack2)
            {
                float tmpValue = ((yAbsolute + 45f) / 90f);
                if (tmpValue < 0)
                {
                    retVal = -1f;
                }
                else if (tmpValue > 1)
                {
                    retVal = 0f;
                }
                else
                {
                    retVal = -1f + tmpValue;
                }
            }
            else
            {
                retVal = -1f;
            }
        }
        else if (!isGoingLeft && isGoingLeftCamera)
        {
            if (__inCutBack || isFinishingCutBack || inSwitchingTrick || __finishingCutBack2)
            {
                float tmpValue = ((45f - yAbsolute) / 90f);
                if (tmpValue < 0)
                {
                    retVal = 1f;
                }
                else if (tmpValue > 1)
                {
                    retVal = 0f;
                }
                else
                {
                    retVal = 1f - tmpValue;
                }
            }
            else
            {
                retVal = 1f;
            }
        }
        else if (!isGoingLeft && !isGoingLeftCamera)
        {
            if (__inCutBack || isFinishingCutBack || inSwitchingTrick || __finishingCutBack2)
            {
                float tmpValue = ((45f - yAbsolute) / 90f);
                if (tmpValue < 0)
                {
                    retVal = 0f;
                }
                else if (tmpValue > 1)
                {
                    retVal = -1f;
                }
                else
                {
                    retVal = 0f - tmpValue;
                }
            }
            else
            {
                retVal = 0f;
            }
        }
        else if (isGoingLeft && isGoingLeftCamera)
        {
            if (__inCutBack || isFinishingCutBack || inSwitchingTrick || __finishingCutBack2)
            {
                float tmpValue = ((45f + yAbsolute) / 90f);
                if (tmpValue < 0)
                {
                    retVal = 0f;
                }
                else if (tmpValue > 1)
                {
                    retVal = 1f;
                }
                else
                {
                    retVal = 0f + tmpValue;
                }
            }
            else
            {
                retVal = 0f;
            }
        }

        return retVal;
    }

    public Vector3 getWorldPosition()
    {
        return __riderDisplay.getPosition();
    }

    public float getRotYSocle()
    {
        return __riderDisplay.getRotYSocle();
    }

    /// <summary>
    /// Changes the static flag for every rider. The spray managers exist only if it was true when
    /// the constructor ran.
    /// </summary>
    public void enableSpray(bool _enable)
    {
        GERBES_ACTIVEES = _enable;
    }

    public virtual float getOffsetSocle()
    {
        return 0f;
    }

    /// <summary>
    /// Foam counts here only on the wave and with the lip fully thrown, stateAndTime 5 or more;
    /// trick and cutback scores are withheld in this case.
    /// </summary>
    public bool isInFoam()
    {
        return currentState == YRRiderState.ON_WAVE
            && currentArea == YRWaveArea.FOAM_AREA
            && __currentColomnData.stateAndTime >= 5f;
    }

    public void setTexturesAndMeshes(int _idMeshBody, int _idMeshBoard, Texture _textBody, Texture _textBoard, int _idMeshFins, Texture _textFins)
    {
        __riderDisplay.setTexturesAndMeshes(_idMeshBody, _idMeshBoard, _textBody, _textBoard, _idMeshFins, _textFins);
    }

    /// <summary>
    /// Fall progress is the display's animation progression clamped to 0..1, and -1 (no
    /// progression) counts as finished; it is 0 when not falling. UpdateOnWavePosition uses it to
    /// take speed from its pre-fall value down to 0.
    /// </summary>
    public float getFallCoef()
    {
        if (__falling)
        {
            float a = __riderDisplay.getAnimProgression();
            if (a == -1)
            {
                a = 1;
            }
            else
            {
                a = Mathf.Clamp01(a);
            }

            return a;
        }

        return 0f;
    }

    /// <summary>
    /// Unlocks the keys and sets __toutdroit, which switches the on-wave display to the raw
    /// heading.
    /// </summary>
    public void releaseKeysLockSpe()
    {
        if (AppParams.Instance.logDeprecated)
        {
            Debug.Log("DEPREC CALL releaseKeysLockSpe");
        }
        Debug.Log("/!\\ DEPRECATED /!\\");
        Debug.Log("releaseLockSpe");
        __keysLocked = false;
        __toutdroit = true;
    }

    /// <summary>
    /// Blends from the current speed pose toward the normal up or down pose over 0.33, weighted by
    /// the heading's distance from the base, and unlocks the keys through the callback when the
    /// blend ends.
    /// </summary>
    public void launchInterpo()
    {
        if (AppParams.Instance.logDeprecated)
        {
            Debug.Log("DEPREC CALL launchInterpo");
        }
        Debug.Log("/!\\ DEPRECATED /!\\");
        Debug.Log("launchInterpo");
        string pose = "pose_normal";

        if (__isSpeedingUp)
        {
            pose = "pose_acceleration";
        }
        if (__isSlowingDown)
        {
            pose = "pose_stall";
        }

        if (isGoingLeft)
        {
            if (rotationY - 270 > 0)
            {
                float factDown = (rotationY - 270) / getParam("rider_angle_max_down");
                __riderDisplay.interpoToCalculatedPose(getName(pose + "_down"),
                    getName("pose_normal_down"), factDown, 0.33f, ReleaseKeysLock);
            }
            else
            {
                float factUp = (rotationY - 270) / -getParam("rider_angle_max_up");
                __riderDisplay.interpoToCalculatedPose(getName(pose + "_up"), getName("pose_normal_up"),
                    factUp, 0.33f, ReleaseKeysLock);
            }
        }
        else
        {
            if (rotationY - 90 > 0)
            {
                float factUp = (rotationY - 90) / getParam("rider_angle_max_up");
                __riderDisplay.interpoToCalculatedPose(getName(pose + "_up"), getName("pose_normal_up"), factUp, 0.33f, ReleaseKeysLock);
            }
            else
            {
                float factDown = (rotationY - 90) / -getParam("rider_angle_max_down");
                __riderDisplay.interpoToCalculatedPose(getName(pose + "_down"), getName("pose_normal_down"),
                    factDown, 0.33f, ReleaseKeysLock);
            }
        }
    }

    public void beginInterpo(string _poseDest, float _length)
    {
        if (AppParams.Instance.logDeprecated)
        {
            Debug.Log("DEPREC CALL beginInterpo");
        }
    }

    /// <summary>
    /// Single-argument cutback without the FSM or a step trick. It starts the cutback on the first
    /// call and releases it automatically DELTA_LAUNCH_END_CUTBACK short of the back: at -60 going
    /// right, or at 60 going left.
    /// </summary>
    public void CutBack(float _dt)
    {
        Debug.Log("DEPREEEEEEECCCC");
        if (currentState == YRRiderState.ON_WAVE && !__keysLocked && !__isInTubePos && !__finishingCutBack2)
        {
            if (!__inCutBack)
            {
                __isGoingDown = false;
                __isGoingUp = false;
                __isSlowingDown = false;
                __isSpeedingUp = false;

                isFinishingCutBack = false;
                __finishingCutBack2 = false;
                __cutBackLimitPassed = false;

                rotationY = __riderDisplay.getRealRotations().y;

                __inCutBack = true;

                if (GERBES_ACTIVEES)
                {
                    __cutbackGerbesManager.start();
                }

                __riderDisplay.playAnim("cutback", 0.1f, null);
                __riderDisplay.animCtrl.CutBack();
                Debug.Log("CB1");
            }

            if (!isGoingLeft)
            {
                float normalizedSpeed = Mathf.Abs(speed / getParam("speed_max"));
                rotationY -= Mathf.Lerp(getParam("rotation_speed_cut_back_min"), getParam("rotation_speed_cut_back_max"), normalizedSpeed) * _dt;
                rotationY = rotationY % 360;
                __sensRotCutBack = -1f;
                if (speed > 3)
                {
                    speed -= _dt * getParam("cutback_perte_vitesse");
                    speed = Mathf.Max(1, speed);
                }

                // As in CutbackRight, the deepest angle is tested first, so reaching the end skips
                // the second-part check.
                if (rotationY <= -90 + DELTA_LAUNCH_END_CUTBACK)
                {
                    StopCutBack(_dt);
                }
                else if (rotationY <= 0 && !__cutBack2ndPart)
                {
                    __cutBack2ndPart = true;
                    __riderDisplay.playAnim(getName("cutback"), 0.1f, null);
                    __riderDisplay.animCtrl.CutBack();
                }
            }
            else
            {
                __sensRotCutBack = 1f;
                float normalizedSpeed = Mathf.Abs(speed / getParam("speed_max"));
                rotationY += Mathf.Lerp(getParam("rotation_speed_cut_back_min"), getParam("rotation_speed_cut_back_max"), normalizedSpeed) * _dt;
                rotationY = rotationY % 360;
                if (speed > 3)
                {
                    speed -= _dt * getParam("cutback_perte_vitesse");
                    speed = Mathf.Max(1, speed);
                }

                if (rotationY >= 90 - DELTA_LAUNCH_END_CUTBACK && rotationY < 180)
                {
                    StopCutBack(_dt);
                }
                else if (rotationY >= 0 && rotationY < 180 && !__cutBack2ndPart)
                {
                    __cutBack2ndPart = true;
                    __riderDisplay.playAnim(getName("cutback"), 0.2f, null);
                    __riderDisplay.animCtrl.CutBack();
                    Debug.Log("CB2");
                }
            }
        }
    }

    /// <summary>
    /// Braking that removes speed / speed_loss_braking per call, floored at 1: speed 10 with 20
    /// loses 0.5.
    /// </summary>
    public void slowDown()
    {
        if (!__keysLocked && currentState == YRRiderState.ON_WAVE
            && !__inCutBack && !isFinishingCutBack && !__finishingCutBack2
            )
        {
            float newValue = speed / getParam("speed_loss_braking");

            speed -= newValue;

            speed = Mathf.Max(1.0f, speed);

            if (!__isSlowingDown)
            {
                if (!__isInTubePos)
                {
                    beginInterpo("brake", 0f);
                }
                __isSlowingDown = true;
                __isSpeedingUp = false;
            }
        }
    }

    /// <summary>
    /// Starts a floater from the wave under these conditions: the lip is not thrown (stateAndTime
    /// below 5), the rider is neither in the tube nor in a cutback, is within floater_delta_y_max
    /// of the top and at 40% or more of speed_max, and stateAndTime has reached floater_pose_min.
    /// With speed_max 10 the rider needs a speed of 4.
    /// </summary>
    public void startFloater()
    {
        if (currentState == YRRiderState.ON_WAVE)
        {
            if (__currentColomnData.stateAndTime >= 5)
            {
                return;
            }
            if (__isInTubePos)
            {
                return;
            }
            if (__inCutBack)
            {
                return;
            }

            // Despite its name, this holds the column top height used for the distance test.
            float newRotY = __currentColomnData.yMax;
            if (y >= newRotY - getParam("floater_delta_y_max"))
            {
                if (speed >= getParam("speed_max") * 0.4f)
                {
                    if (__currentColomnData.stateAndTime >= getParam("floater_pose_min"))
                    {
                        currentState = YRRiderState.FLOATER;
                        __riderDisplay.interpoToPose(getName("floater"), 0.2f, null);
                        __rotationYFloater = rotationY;
                        __scoreManager.startFloater(__currentColomnData.height);
                    }
                    else
                    {
                        Debug.Log("TROP TOT");
                        return;
                    }
                }
                else
                {
                    Debug.Log("VITESSE");
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Leaves the floater into a flight, like a lip launch without a trick. speed_loss_jumping is
    /// applied once, an outward speed exists only when stateAndTime is at least 3, and the landing
    /// is predicted with no extra yaw.
    /// </summary>
    public void stopFloater()
    {
        if (currentState == YRRiderState.FLOATER)
        {
            __scoreManager.launchAir();

            __isGoingDown = false;
            __isGoingUp = false;
            __isSlowingDown = false;
            __isSpeedingUp = false;

            speed = speed * getParam("speed_loss_jumping");

            Vector3 worldRot = __riderDisplay.getRealRotations();
            float directionRot = rotationY;

            float normRot;

            if (isGoingLeft)
            {
                normRot = (directionRot - 270) / getParam("rider_angle_max_up");
            }
            else
            {
                normRot = (directionRot - 90) / getParam("rider_angle_max_up");
            }

            directionRot = normRot * 26f;

            // PROJ Z = VITESSE Z EN M/S
            float projZ = 0f;
            // On a young wave, stateAndTime below 3, the flight has no outward speed.
            if (__currentColomnData.stateAndTime >= 3f)
            {
                projZ = getParam("projection_z_power") * getHollow() * 0.2f;
            }

            if (AppParams.Instance.logAir)
            {
                Debug.Log("AIR stopFloater");
            }

            __currentAir = new YRAir(x, y, z, speed, projZ, directionRot, rotationY,
                rotationZ, worldRot, __riderDisplay.getQuaternion());

            float predictRotY = 0f;

            __currentAir.predictLanding(__waveCtrl, isGoingLeft, predictRotY);

            currentState = YRRiderState.IN_AIR;
            __riderDisplay.animCtrl.Jump();
            if (AppParams.Instance.logAir)
            {
                Debug.Log("SHOULD AIR LOUTRE ?");
            }
        }
    }

    /// <summary>
    /// The single place where keys unlock; trick ends, landings and interpolation callbacks all
    /// route through it.
    /// </summary>
    public void ReleaseKeysLock()
    {
        if (AppParams.Instance.logInputs)
        {
            Debug.Log("[Rider Ctrl] - ReleaseLock");
        }
        __keysLocked = false;
    }

    /// <summary>
    /// Ends the late take-off flag together with the key lock.
    /// </summary>
    public void EndTakeOffAndReleaseLock()
    {
        __isLateTakeOff = false;
        ReleaseKeysLock();
    }
    /////////////////////////
    //       AIR           //
    /////////////////////////
    protected void UpdateAirPosition(float _dt)
    {
        // Integrates the flight from its starting point on each call, using the total flight time
        // rather than the frame step, so errors do not accumulate.
        __currentAir.dt += _dt;

        float rotX = __currentAir.rotationX0 * Mathf.Deg2Rad;
        int sRotYToApply;
        // A starting heading outside 0..180, which includes the left base of 270, moves x in the
        // positive direction.
        if (__currentAir.rotationY0 < 0 || __currentAir.rotationY0 > 180)
        {
            sRotYToApply = 1;
        }
        else
        {
            sRotYToApply = -1;
        }
        float speedX = __currentAir.v0 * Mathf.Cos(rotX) * sRotYToApply;
        float speedY = __currentAir.v0 * Mathf.Abs(Mathf.Sin(rotX)) * __currentAir.factY;

        __speedX = speedX;

        x = __currentAir.riderInitWavePos.x + speedX * __currentAir.dt;

        // Height follows y0 - 4.9 * t^2 + vy * t, floored at 0. At t = 0.5 with vy 2 the rider is
        // at y0 - 0.225.
        y = __currentAir.riderInitWavePos.y
            - 4.9f * __currentAir.dt * __currentAir.dt
            + speedY * __currentAir.dt;
        y = Mathf.Max(0, y);

        // z moves by vZ per second, converted to world units.
        z = __currentAir.riderInitWavePos.z - __currentAir.vZ * __currentAir.dt * YRWaveDisplay.METERS_TO_WORLD;

        Debug.DrawRay(new Vector3(x, y + 10f, z), Vector3.up * 20f, Color.yellow);

        if (AppParams.Instance.logAir)
        {
            Debug.DrawRay(new Vector3(z, y * YRWaveDisplay.METERS_TO_WORLD,
                __riderDisplay.get3DObject().transform.position.z), Vector3.up,
                Color.green + (Color.red * (__currentAir.dt / __currentAir.predictedDt)), 3.0f);
        }

        updateColomns();

        // Rotations are lerped from the launch angles to the predicted landing ones by dt /
        // predictedDt, clamped, so they arrive exactly at the predicted touchdown.
        float normDtInter_1 = __currentAir.dt / __currentAir.predictedDt;
        normDtInter_1 = Mathf.Clamp01(normDtInter_1);
        rotationX = Mathf.LerpAngle(__currentAir.rotationX0, __currentAir.predictedRotX, normDtInter_1);

        rotationY = Mathf.LerpAngle(__currentAir.rotationY0, __currentAir.predictedRotY, normDtInter_1);

        rotationZ = Mathf.LerpAngle(__currentAir.rotationZ0, __currentAir.predictedRotZ, normDtInter_1);
    }

    /// <summary>
    /// Drops a pending trick and unlocks the keys; used when the rider is blocked from leaving the
    /// wave.
    /// </summary>
    protected void stopWaitingTrick()
    {
        __currentTrick = null;
        ReleaseKeysLock();
    }

    /////////////////////////
    //       STATE         //
    /////////////////////////
    public void play()
    {
        __riderDisplay.play();
        __paused = false;
    }

    public void pause()
    {
        __riderDisplay.pause();
        __paused = true;
    }

    /// <summary>
    /// Entry point for a run: sets the wave controller used by every update, resets the display,
    /// cameras, sprays and trail, then calls initRider at the model's start x with speed 5.
    /// </summary>
    public void reset(YRWaveCtrl __waveCtrl)
    {
        this.__waveCtrl = __waveCtrl;
        __riderDisplay.show();
        __riderDisplay.reset();
        __cameraCtrl.Reset();

        if (GERBES_ACTIVEES)
        {
            __jumpGerbesManager.reset();
            __recepGerbesManager.reset();
            __cutbackGerbesManager.stop();
            __cutbackGerbesManager.reset();
            __gerbesManager.stop();
            __gerbesManager.reset();
        }

        lightTrail.ClearParticles();

        initRider(this.__waveCtrl.getWaveModel().getXDepart(), 0f, 5f);

        YRSummerSound.Instance.Rider_Reset();
    }

    public YRRiderState GetState()
    {
        return currentState;
    }

    public bool IsPaddling()
    {
        return currentState == YRRiderState.PADDLING;
    }

    /// <summary>
    /// Fraction of traveling_time elapsed since take-off, capped at 1, and 0 before any take-off.
    /// For example, 1.5 s into a traveling time of 3 gives 0.5.
    /// </summary>
    public float getTravelingCoef()
    {
        if (__takeOffTime != -1f)
        {
            float coef = (Time.realtimeSinceStartup - __takeOffTime) / getParam("traveling_time");
            if (coef > 1f)
            {
                coef = 1f;
            }
            return coef;
        }

        return 0f;
    }

    /// <summary>
    /// Signed angle from the base, positive on the up side in both directions: going right at 110
    /// gives 20, and going left at 250 also gives 20.
    /// </summary>
    public float getRotationY()
    {
        if (!isGoingLeft)
        {
            return rotationY - 90;
        }
        return 270 - rotationY;
    }

    public float getSpeed()
    {
        return speed;
    }

    /// <summary>
    /// Balance on a 0 to 1 scale: 80 becomes 0.8.
    /// </summary>
    public float getBalance()
    {
        return __balance * 0.01f;
    }

    public float getMaxSpeed()
    {
        return getParam("speed_max");
    }

    public float getHeight()
    {
        return __currentColomnData.height;
    }

    public float getHollow()
    {
        return __currentColomnData.hollow;
    }

    /// <summary>
    /// stateAndTime over 3, capped at 1: 1.5 gives 0.5, and anything from 3 upward gives 1.
    /// </summary>
    public float getWaveTime()
    {
        float a = __currentColomnData.stateAndTime / 3.0f;
        a = Mathf.Min(a, 1.0f);

        return a;
    }

    public float getStateAndTime()
    {
        return __currentColomnData.stateAndTime;
    }

    /// <summary>
    /// How far the break front has moved from the tube beginning to the tube end at x, clamped to
    /// 0..1. With a front at 15, a beginning of 10 and an end of 20, this gives 0.5.
    /// </summary>
    public float getTubeDeepness()
    {
        float endTube = __waveCtrl.getWave().getEndTube(x);
        float tubeBegining = __waveCtrl.getWave().getTubeBegining(x);
        // Same formula as the overload above, evaluated at _x instead of the rider's position.
        float deepness = (__waveCtrl.getYDeferlement() - tubeBegining) / (endTube - tubeBegining);
        deepness = Mathf.Clamp01(deepness);
        return deepness;
    }

    public float getTubeDeepness(float _x)
    {
        float endTube = __waveCtrl.getWave().getEndTube(_x);
        float tubeBegining = __waveCtrl.getWave().getTubeBegining(_x);
        float deepness = (__waveCtrl.getYDeferlement() - tubeBegining) / (endTube - tubeBegining);
        deepness = Mathf.Clamp01(deepness);
        return deepness;
    }

    /// <summary>
    /// Deepness from YRTubeTool at the display's z, a separate source from the break-front based
    /// getTubeDeepness.
    /// </summary>
    public float GetTubeDeepness()
    {
        return YRTubeTool.Instance.GetTubeDeepness(__riderDisplay.getPosition().z);
    }

    /// <summary>
    /// Same zone test as isInFoam, without requiring the on-wave state.
    /// </summary>
    public bool IsInFrontOfTheLip()
    {
        return currentArea == YRWaveArea.FOAM_AREA && getStateAndTime() >= 5f;
    }

    public bool isPlaying()
    {
        return !__paused;
    }

    public void DebugRiderPosition()
    {
        __waveCtrl.drawRiderColomns(x);
        if (currentFace != null)
        {
            currentFace.draw();
        }
    }
}
