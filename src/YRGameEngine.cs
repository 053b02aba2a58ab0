/*
 * Runs one surfing session frame by frame. The constructor builds the wave, camera, rider, run
 * record, score manager, decor manager and key configuration, puts several of them on
 * YREngineController.Instance, and hides the "Game" object. loadWave or reset put the engine in
 * WAITING, and a left or right input then calls Play, which sets PLAYING. Each update call turns
 * touch and keyboard input into shared direction flags, key sequences and swipes into tricks, and
 * held keys into rider movement, then advances camera, wave, decor, rider, score and shader in
 * that order. Once the rider reports the end of play and FALLING_TIME has passed, or the player
 * quits, stopPlaying records the run, and the engine either resets itself or hands control back to
 * GameplayManager.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class YRGameEngine
{
    public YRWaveCtrl __waveCtrl;
    public YRRiderCtrl __riderCtrl;
    protected YRCameraCtrl __cameraCtrl;
    protected YREnvironment __environmentCtrl;
    protected YRScoreManager __scoreManager;
    public YRRun __run { get; protected set; }
    public YRRunLog __runLog { get; protected set; }
    protected bool __playing = false;

    /// <summary>
    /// DISABLED is set by the constructor and Disable, WAITING by reset and loadWave, PLAYING by
    /// Play (or by reset in engineOnly mode without a pause), and STOPPING by stopPlaying. STOPPING
    /// keeps the end-of-wave check in update from firing again.
    /// </summary>
    public enum EngineState
    {
        DISABLED = 0,
        WAITING,
        PLAYING,
        STOPPING,
    }

    protected EngineState __state;

    /// <summary>
    /// Seconds that update keeps running after the rider's update reports the end of play, counted
    /// in __fallingTime, before stopPlaying is called.
    /// </summary>
    public static float FALLING_TIME = 3.0f;
    /// <summary>
    /// A KeyCode value outside the enum's defined keys, used to mark an empty slot in
    /// __currentSequence.
    /// </summary>
    public static KeyCode KEY_NULL = (KeyCode)(-1);
    public static float ANIM_FALL_LENGTH = 0.75f;

    protected string TAG = "[YRGameEngine] - ";
    protected KeyCode KEY_START = KeyCode.Space;
    protected KeyCode PAD_START = KeyCode.Joystick1Button9;

    /// <summary>
    /// Sliding window of the last two distinct trick keys: [0] is the older one and [1] the newest.
    /// KeyConfig.findTrickFromSequence matches tricks against it.
    /// </summary>
    protected KeyCode[] __currentSequence;
    protected YRSwipeDirection __currentGesture;
    /// <summary>
    /// Seconds since the last accepted trick key. When it reaches MAX_TEMPO_KEY, the newest slot is
    /// cleared, so keys pressed more than 1.5 s apart never combine into one sequence.
    /// </summary>
    protected float __tempoKey = 0.0f;
    protected float MAX_TEMPO_KEY = 1.5f;
    /// <summary>
    /// Grows only while __stopPlaying is true; compared against FALLING_TIME in update.
    /// </summary>
    protected float __fallingTime = 0.0f;
    protected bool __stopPlaying = false;
    /// <summary>
    /// Set by the quit key. It ends the wave in the same update call without waiting for
    /// FALLING_TIME.
    /// </summary>
    protected bool __exitWave = false;
    protected GameObject __waveGO;
    protected YRWaveShader __waveShader;
    /// <summary>
    /// When __zoneDrawEnabled is true, updateWaveShader sends the shader the zone of the trick
    /// stored here by setParamsForZoneDraw.
    /// </summary>
    protected YRTrickName __zoneDrawIdTrick;
    protected bool __zoneDrawEnabled;

    protected GameObject wavePatchForCloseUp;
    protected float timeBeforeFirstInput;

    protected YRKeyMapping keyMapping;
    protected KeyConfig __keyConfig;

    /// <summary>
    /// One-frame input flags. updateController and the Set methods raise them, manageKeys and the
    /// Process methods read them, and resetController clears them at the end of input handling in
    /// update. A value passed to a Set method therefore counts for one update only.
    /// </summary>
    protected bool __leftKeyIsDown = false;
    protected bool __upKeyIsDown = false;
    protected bool __rightKeyIsDown = false;
    protected bool __downKeyIsDown = false;
    protected bool __brakeKeyIsDown = false;
    protected bool __cutbackKeyIsDown = false;

    protected float __timeElapsedAccelerometer = 0;

    /// <summary>
    /// Index into the camera-name list for the rider's current side. ChangeCam advances it and
    /// ResetCam steps it back.
    /// </summary>
    protected int currentCamera = 0;

    protected GameObject __mainObject;
    protected YRDecorManager __decorManager;
    protected YRVoiceOverManager voiceOverManager;

    /// <summary>
    /// The order of steps matters. The camera is created before the rider because CreateFakeRider
    /// needs __cameraCtrl, and both rider and score manager must exist before setScoreMgr. The
    /// Create and Init methods are virtual and run from this constructor, so any override runs
    /// before the subclass constructor body. The base CreateRider only logs, so a subclass must
    /// assign __riderCtrl there.
    /// </summary>
    public YRGameEngine(GameplayManager gameplayManager, YRKeyMapping keyMapping)
    {
        CreateWave();
        CreateCamera();
        CreateRider();
        CreateRun();
        CreateScoreManager(gameplayManager);
        if (AppParams.Instance.logEnvironment) Debug.Log("Create Decors Mgr");
        __decorManager = new YRDecorManager();
        __riderCtrl.setScoreMgr(__scoreManager);
        __state = EngineState.DISABLED;

        CreateKeyConfig(keyMapping);
        InitGameComponents();
        InitSoundsComponents();
    }

    /// <summary>
    /// If "Game" is missing, __mainObject stays null. Enable and Disable use it without a check, so
    /// they need the object to have been found.
    /// </summary>
    protected virtual void InitGameComponents()
    {
        if (AppParams.Instance.logLauncher) Debug.Log(TAG + "Init Game Components ...");
        __mainObject = GameObject.Find("Game");
        if (__mainObject == null) {Debug.LogWarning("\"Game\" GameObject not found !"); return;}
        if (AppParams.Instance.logLauncher) Debug.Log(TAG + "Game Components successfully initialised !");
        __mainObject.SetActive(false);
    }

    /// <summary>
    /// The wave shader is set up only when the "WaveMesh" object is found. loadWave, reset and
    /// updateWaveShader use __waveShader afterwards.
    /// </summary>
    protected virtual void CreateWave()
    {
        if (AppParams.Instance.logLauncher) Debug.Log(TAG + "Create Wave ...");
        __waveCtrl = new YRWaveCtrl();
        // Create Wave GO
        __waveGO = GameObject.Find("WaveMesh");
        if (__waveGO == null) { Debug.LogWarning(TAG + "\"WaveMesh\" GameObject not found !"); }
        else { if (AppParams.Instance.logLauncher) Debug.Log(TAG + "Wave succesfully created !"); InitWaveShader(); }

        YREngineController.Instance.waveCtrl = __waveCtrl;
    }

    protected void InitWaveShader()
    {
        if (AppParams.Instance.logLauncher) Debug.Log(TAG + "Init Wave shader ...");
        // The YRWaveShader component is taken from the WaveMesh object, and its Start is called
        // directly here so the shader is ready before the first loadWave.
        if (__waveGO != null)
        {
            __waveShader = __waveGO.GetComponent<YRWaveShader>();
            __waveShader.Start();
        }
        else {Debug.LogWarning("Unable to init wave shader"); return;}
        if (AppParams.Instance.logLauncher) Debug.Log(TAG + "Wave shader succesfully initialised !");
    }


    protected virtual void CreateRider() {Debug.LogWarning("Pure Virtual CreateRider() Call !");}

    /// <summary>
    /// Meant for a subclass's CreateRider. It needs CreateCamera to have run, because the fake
    /// rider is built around __cameraCtrl.
    /// </summary>
    protected void CreateFakeRider()
    {
        if (AppParams.Instance.logRider) Debug.Log(TAG + "Create FAKE Rider");
        if (__cameraCtrl == null) { Debug.LogWarning(TAG + "unable to create FAKE rider - Camera not found"); return; }
        __riderCtrl = new YRRiderCtrlFAKE(__cameraCtrl);
        YREngineController.Instance.riderCtrl = __riderCtrl;
    }

    protected virtual void CreateCamera()
    {
        __cameraCtrl = new YRCameraCtrl();
        YREngineController.Instance.cameraCtrl = __cameraCtrl;
    }

    protected virtual void CreateRun()
    {
        __run = new YRRun();
        __runLog = new YRRunLog();
        YREngineController.Instance.run = __run;
        YREngineController.Instance.runLog = __runLog;
    }

    protected virtual void CreateScoreManager(GameplayManager gameplayManager)
    {
        __scoreManager = new YRScoreManager(gameplayManager);
    }
    
    protected virtual void CreateKeyConfig(YRKeyMapping keyMapping)
    {
        __keyConfig = new KeyConfig();
        this.keyMapping = keyMapping;
        InitKeySequence();
    }

    /// <summary>
    /// Allocates the two sequence slots and fills both with KEY_NULL.
    /// </summary>
    protected virtual void InitKeySequence()
    {
        __currentSequence = new KeyCode[2];
        ResetKeySequence();
    }

    protected virtual void InitSoundsComponents()
    {
        // May yield null. In that case update calls this again on each frame until an instance is
        // returned.
        this.voiceOverManager = YRVoiceOverManager.GetInstance();
    }

    protected void resetController()
    {
        __leftKeyIsDown = false;
        __upKeyIsDown = false;
        __rightKeyIsDown = false;
        __downKeyIsDown = false;
        __brakeKeyIsDown = false;
        __cutbackKeyIsDown = false;
    }

    protected void ResetKeySequence()
    {
        __currentSequence[0] = KEY_NULL;
        __currentSequence[1] = KEY_NULL;
    }

    /// <summary>
    /// Packs directions into a Vector4 with x for up, y for down, z for left and w for right, then
    /// passes it to the input manager. Keyboard keys write 1. A virtual vertical direction replaces
    /// x or y with InputManager's up or down state. A positive left factor, which takes precedence
    /// over right, replaces z or w with the analog button value. On the Touch device, x and y
    /// always come from InputManager. For example, with the keyboard up key held but upKeyIsDown
    /// false, touch mode ends with x = 0.
    /// </summary>
    protected void updateController(float _dt)
    {
        // CONTROLS OVERWRITING
        Vector2 virtualDir = ButtonsTouchInputManager.Instance.GetDirection();
        Vector4 directions = Vector4.zero;
        
        if (Input.GetKey(KeyConfig.KEY_UP)) { __upKeyIsDown = true; directions.x = 1f; }
        if (Input.GetKey(KeyConfig.KEY_DOWN)) { __downKeyIsDown = true; directions.y = 1f; }
        if (Input.GetKey(KeyConfig.KEY_LEFT)) { __leftKeyIsDown = true; directions.z = 1f; }
        if (Input.GetKey(KeyConfig.KEY_RIGHT)) { __rightKeyIsDown = true; directions.w = 1f; }

        if (virtualDir.y > 0f) { __upKeyIsDown = true; directions.x = InputManager.Instance.upKeyIsDown ? 1f : 0f; }
        else if (virtualDir.y < 0f) { __downKeyIsDown = true; directions.y = InputManager.Instance.downKeyIsDown ? 1f : 0f; }

        if (InputManager.Instance.leftFactor > 0f) { __leftKeyIsDown = true; directions.z = ButtonsTouchInputManager.Instance.GetLeftValue();}
        else if (InputManager.Instance.rightFactor > 0f) { __rightKeyIsDown = true; directions.w = ButtonsTouchInputManager.Instance.GetRightValue(); }
        if (AppParams.Instance.inputDevice == YRInputDevice.Touch)
        {
            directions.x = InputManager.Instance.upKeyIsDown ? 1f : 0f;
            directions.y = InputManager.Instance.downKeyIsDown ? 1f : 0f;
        }
       
        YREngineController.Instance.inputManager.SetDirectionsValues(directions);
    }

    protected void manageKeys(float _dt)
    {
        // While WAITING, a left or right key, a left or right flag, or any touch on screen starts
        // the wave.
        if (__state == EngineState.WAITING)
        {
            if (keyMapping.GetKey(YRKey.RIGHT).isDown || keyMapping.GetKey(YRKey.LEFT).isDown || __rightKeyIsDown || __leftKeyIsDown || Input.touchCount > 0 )
            {
                Debug.Log("PLAY");
                Play();
            } 
        }
        else if (__state == EngineState.PLAYING)
        {
            // Nothing is read once the rider has ended play or is not yet playing.
            if (__stopPlaying) return;
            if (!__riderCtrl.isPlaying()) return;
            if (Input.GetKeyDown(KeyConfig.KEY_GOPRO) || Input.GetKeyDown(KeyConfig.PAD_GOPRO))
                ChangeCam();
            
            // While paddling, right is checked first, so it wins when both directions are held.
            // The same +1 or -1 goes to GoOnWave and to the device layout.
            if (__riderCtrl.IsPaddling())
            {
                if (keyMapping.GetKey(YRKey.RIGHT).isDown || __rightKeyIsDown || Input.GetAxisRaw("Horizontal") == 1)
                {
                    if (AppParams.Instance.logRider) Debug.Log("Go on wave : RIGHT");
                    __riderCtrl.GoOnWave(1);
                    InputManager.Instance.SetUpDeviceLayout(1);
                }
                else if (keyMapping.GetKey(YRKey.LEFT).isDown || __leftKeyIsDown || Input.GetAxisRaw("Horizontal") == -1)
                {
                    if (AppParams.Instance.logRider) Debug.Log("Go on wave : LEFT");
                    __riderCtrl.GoOnWave(-1);
                    InputManager.Instance.SetUpDeviceLayout(-1);
                }
            }

            // tube
            if (Input.GetKey(KeyConfig.KEY_TUBE) || Input.GetKey(KeyConfig.PAD_TUBE) || InputManager.Instance.tubeKeyIsDown)
            {
                __riderCtrl.startTubePos();
            }
            else
            {
                __riderCtrl.stopTubePos();
            }

            // quit
            if (Input.GetKeyDown(KeyConfig.KEY_QUIT) || Input.GetKeyDown(KeyConfig.PAD_QUIT))
            {
                __riderCtrl.fall("Exit");
                __run.exitReason = "PLAYER";
                __exitWave = true;
            }

            // Scans the configured codes, skipping control keys. The first key pressed this frame
            // is taken, and a later one replaces it only while the taken key equals the previous
            // newest key, which favours a new key. Example: old = A, and A and B are both pressed
            // in that config order; A is taken, then B replaces it because A == old.
            KeyCode tmpKey = KEY_NULL;
            KeyCode old = __currentSequence[1];
            bool hasReceivedKey = false;
            foreach (KeyCode keyCode in __keyConfig.getKeyCodes())
            {
                if (isControlKey(keyCode)) continue;

                if (Input.GetKeyDown(keyCode))
                {
                    if (tmpKey == KEY_NULL || tmpKey == old)
                    {
                        tmpKey = keyCode;
                        __tempoKey = 0;
                        hasReceivedKey = true;
                    }
                }
            }
            
            // Without a new key the newest slot is kept and the tempo keeps counting. At 0.02 s
            // per frame, a slot is cleared after about 75 idle frames.
            if(!hasReceivedKey)
            {
                tmpKey = old;
                
                __tempoKey += _dt;
                if (__tempoKey >= MAX_TEMPO_KEY)
                {
                    tmpKey = KEY_NULL;
                    __tempoKey = 0.0f;
                }
            }

            // If new key is different or a new tempo begins
            if (old != tmpKey || tmpKey == KEY_NULL)
            {
                __currentSequence[0] = __currentSequence[1];
                __currentSequence[1] = tmpKey;

                // The lookup is skipped only when both slots are empty. A match clears the window
                // and the tempo, so keys that launched a trick are not reused for the next one.
                if (__currentSequence[0] != KEY_NULL || __currentSequence[1] != KEY_NULL)
                {
                    YRTrickName idTrick = __keyConfig.findTrickFromSequence(__currentSequence);
                    if (AppParams.Instance.logInputs) Debug.Log("CurrentSequence : [" + __currentSequence[0] + "][" + __currentSequence[1] + "]");
                    if (idTrick != YRTrickName.NONE)
                    {
                        ResetKeySequence();
                        __tempoKey = 0.0f;
                        __riderCtrl.launchTrick(idTrick);
                    }
                }
            }

            YRSwipeDirection swipe = InputManager.Instance.activeSwipe;
            // The swipe is consumed after launching so the same gesture fires only once.
            if (swipe != YRSwipeDirection.NONE)
            {
                YRTrickName idTrick = __keyConfig.FindTrickFromGesture(swipe);
                Debug.Log("Launch trick " + idTrick);
                __riderCtrl.launchTrick(idTrick);
                InputManager.Instance.ConsumeSwipe();
            }
        }

    }

    /// <summary>
    /// Runs on every update, whatever the state. The key mapping is refreshed first so that both
    /// input paths read this frame's values.
    /// </summary>
    private void ManageKeys(float deltaTime)
    {
        keyMapping.Update(deltaTime);
        if (AppParams.Instance.inputDevice == YRInputDevice.Touch)
        {
            ProcessTouchInputs(deltaTime);
        }
        else
        {
            ProcessKeyboardInputs(deltaTime);
        }
    }

    /// <summary>
    /// Start, GoPro, quit and brake keys are kept out of trick sequences.
    /// </summary>
    public bool isControlKey(KeyCode _keyCode)
    {
        if (_keyCode == KEY_START) return true;
        if (_keyCode == KeyConfig.KEY_GOPRO) return true;
        if (_keyCode == KeyConfig.KEY_QUIT) return true;
        if (_keyCode == KeyConfig.KEY_BRAKE) return true;
        return false;
    }

    /// <summary>
    /// The cutback key is the key for the direction the rider is travelling: the left key when
    /// going left, the right key otherwise. Acceleration is applied at full strength on every
    /// frame. Stall and cutback strengths come from their keys' analog values when either the key
    /// or its one-frame flag is down.
    /// </summary>
    private void ProcessKeyboardInputs(float deltaTime)
    {
        YRInput cutBack;
        float stallValue = 0f;
        float cutBackValue = 0f;
        if (__riderCtrl.isGoingLeft)
            cutBack = keyMapping.GetKey(YRKey.LEFT);
        else
            cutBack = keyMapping.GetKey(YRKey.RIGHT);
        // Rider's moves

        if(keyMapping.GetKey(YRKey.UP).isDown) __riderCtrl.goUp(deltaTime);
        else __riderCtrl.stopGoingUp();
        if (keyMapping.GetKey(YRKey.DOWN).isDown) __riderCtrl.goDown(deltaTime);
        else __riderCtrl.stopGoingDown();

        var stall = keyMapping.GetKey(YRKey.STALL);
        
        __riderCtrl.speedUp(1f, deltaTime);
        YREngineController.Instance.inputManager.UpdateStall();
        YREngineController.Instance.inputManager.UpdateCutback();

        if (stall.isDown || __brakeKeyIsDown) stallValue = stall.value;
        else stallValue = 0f;
        if (cutBack.isDown || __cutbackKeyIsDown) cutBackValue = cutBack.value;
        else cutBackValue = 0f;

        if (stallValue > 0f) __riderCtrl.slowDown(stallValue, deltaTime);
        else __riderCtrl.stopSlowDown();
        // Without a cutback value, holding R calls ReleaseCutBack(true) instead of false before
        // StopCutBack.
        if (cutBackValue > 0f) __riderCtrl.CutBack(cutBackValue, deltaTime);
        else if (Input.GetKey(KeyCode.R))
        {
            __riderCtrl.ReleaseCutBack(true);
            __riderCtrl.StopCutBack(deltaTime);
        }
        else
        {
            __riderCtrl.ReleaseCutBack(false);
            __riderCtrl.StopCutBack(deltaTime);
        }
    }

    /// <summary>
    /// Touch uses dedicated ACCEL, STALL and CUTBACK keys. Acceleration takes the key's analog
    /// value, while stall and cutback always use strength 1. NEUTRAL has no matching stop call.
    /// </summary>
    private void ProcessTouchInputs(float deltaTime)
    {
        YRInput stall, cutBack;
        YREngineController.Instance.inputManager.UpdateStall();
        YREngineController.Instance.inputManager.UpdateCutback();
        if (keyMapping.GetKey(YRKey.UP).isDown) __riderCtrl.goUp(deltaTime);
        else __riderCtrl.stopGoingUp();
        if (keyMapping.GetKey(YRKey.DOWN).isDown) __riderCtrl.goDown(deltaTime);
        else __riderCtrl.stopGoingDown();
        if (keyMapping.GetKey(YRKey.NEUTRAL).isDown) __riderCtrl.goNeutral(deltaTime);

        var accel = keyMapping.GetKey(YRKey.ACCEL);
        stall = keyMapping.GetKey(YRKey.STALL);
        cutBack = keyMapping.GetKey(YRKey.CUTBACK);

        if (accel.isDown) __riderCtrl.speedUp(accel.value, deltaTime);
        else __riderCtrl.stopSpeedUp();

        if (stall.isDown || __brakeKeyIsDown) __riderCtrl.slowDown(1, deltaTime);
        else __riderCtrl.stopSlowDown();
        if (cutBack.isDown || __cutbackKeyIsDown) __riderCtrl.CutBack(1, deltaTime);
        else __riderCtrl.StopCutBack(deltaTime);
    }

    /// <summary>
    /// Shows the game and turns to the face camera, but leaves __state unchanged.
    /// </summary>
    public void Enable()
    {
        __mainObject.SetActive(true);
        __fallingTime = 0f;
        __cameraCtrl.ToCamFace();
    }

    public void Disable()
    {
        __mainObject.SetActive(false);
        disableCams();
        __waveCtrl.disable();
        __state = EngineState.DISABLED;
    }

    /// <summary>
    /// Inputs are processed even when DISABLED. The camera runs first because the wave update needs
    /// its minimum column. While playing, the rider's update returns true to set __stopPlaying.
    /// After that only the rider display is refreshed and __fallingTime accrues. The shader gets a
    /// zero step whenever the rider is not playing.
    /// </summary>
    public bool update(float _dt)
    {
        bool hasFallen = false;
        updateController(_dt);
        manageKeys(_dt);
        //Manage Controllers
        ManageKeys(_dt);
        resetController();

        YRWaveArea previousArea = __riderCtrl.currentArea;

        if (__state != EngineState.DISABLED)
        {
            __cameraCtrl.update(__riderCtrl.x, __riderCtrl.getTravelingCoef(), __riderCtrl.isGoingLeftCamera, __riderCtrl.isGoingLeft);
            int minCol = __cameraCtrl.getMinColomn();
            __waveCtrl.update(minCol, _dt);
            __decorManager.update(__waveCtrl, __riderCtrl);

            if (!__stopPlaying)
            {
                __stopPlaying = __riderCtrl.update(_dt);
                __scoreManager.update(_dt, __riderCtrl);
            }
            else
            {
                __fallingTime += _dt;
                __riderCtrl.updateRiderDisplay(_dt);
            }

            if (__riderCtrl.isPlaying())
            {
                updateWaveShader(_dt);
   
            }
            else
            {
                updateWaveShader(0);
            }
            if (this.voiceOverManager != null)
            {
                voiceOverManager.update(_dt);
            }
            else
            {
                InitSoundsComponents();
            }

        }
        // Example: with FALLING_TIME 3 and 0.02 s frames, the wave stops about 150 frames after
        // play ends. Afterwards the STOPPING state blocks this branch until reset or Play.
        if (__state != EngineState.STOPPING)
        {
            if ((__stopPlaying && __fallingTime > YRGameEngine.FALLING_TIME) || __exitWave)
            {
                stopPlaying();
                if (AppParams.Instance.engineOnly)
                {
                    reset();
                }
                else
                {
                    GameplayManager.Instance.StopGameplay("FALL");
                }
            }
        }
        // Sent on every frame, including while disabled.
        YREnvironment.Instance.SetRiderSpeed(__riderCtrl.getSignedXSpeed(), __riderCtrl.x);
        return hasFallen;
    }

    /// <summary>
    /// The score and wave time are written into the run before FinishRun receives the log. With
    /// PauseBetweenEachWave set, only engineSpeed drops to 0, and Time.timeScale is left alone.
    /// </summary>
    protected void stopPlaying()
    {
        __fallingTime = 0.0f;
        __state = EngineState.STOPPING;
        __cameraCtrl.EndWave();
        __run.SetTotalScore(getScore());
        __run.SetWaveTime(getScoreManager().getWaveTime());
        __run.FinishRun(__runLog);
        if (AppParams.Instance.PauseBetweenEachWave)
        {
            PauseEngineTime();
            if(AppParams.Instance.ShowLog)
                UILogScreen.Instance.Show(__runLog.log);
        }
        YRVoiceOverManager.GetInstance().stopPlaying();
    }

    /// <summary>
    /// Restores the time scale and engine speed lowered by Pause, PauseWithLowDelta and
    /// PauseEngineTime, and opens the run log.
    /// </summary>
    public void Play()
    {
        Debug.Log("[YRGameEngine] Play !");
        __waveCtrl.play();
        __riderCtrl.play();
        __state = EngineState.PLAYING;
        Time.timeScale = 1f;
        AppParams.Instance.engineSpeed = 1f;
        __run.StartRun(__runLog);
    }

    public void Pause()
    {
        Debug.Log("Pause");
        __waveCtrl.pause();
        __riderCtrl.pause();
        // A scale of 0.00001 makes scaled time run 100000 times slower instead of stopping it.
        // Play sets it back to 1.
        Time.timeScale = 0.00001f;
    }

    public void PauseWithLowDelta()
    {
        Debug.Log("Pause");
        __waveCtrl.pause();
        __riderCtrl.pause();
        // A scale of 0.005 makes scaled time run 200 times slower.
        Time.timeScale = 0.005f;
    }

    public void PauseEngineTime()
    {
        Debug.Log("Pause Engine Time");
        AppParams.Instance.engineSpeed = 0f;
    }

    /// <summary>
    /// Calls Play, which also restarts the run log, and then runs one fixed 0.02-second update.
    /// </summary>
    public void step()
    {
        Play();
        update(0.02f);
    }

    /// <summary>
    /// The camera loads the wave before its minimum column is read. The wave is updated at that
    /// column with a zero step before the rider is reset against it. The input layout is reset from
    /// the wave's side.
    /// </summary>
    public void reset()
    {
        Debug.Log("[YRGameEngine] - Reset");
        __waveShader.reset();
        __state = EngineState.WAITING;
        if (YRVoiceOverManager.GetInstance() != null)
        {
            YRVoiceOverManager.GetInstance().reset();
        }
        __scoreManager.reset();
        if (GameplayManager.Instance != null)
        GameplayManager.Instance.ResetScore();

        __waveCtrl.reset();
        __cameraCtrl.loadWave(__waveCtrl.getWave().getResol(),
            __waveCtrl.getWaveModel().getWidth(), 0, __waveCtrl.getWaveModel().getXDepart());

        int minCol = __cameraCtrl.getMinColomn();
        ResetCam();
        __waveCtrl.update(minCol, 0);
        __riderCtrl.reset(__waveCtrl);
        resetController();
        ResetKeySequence();

        int waveSide = __waveCtrl.GetWaveSide();
        InputManager.Instance.ResetInputLayout(waveSide);
        InputManager.Instance.ResetInputValues();
        __fallingTime = 0f;
        __stopPlaying = false;
        __exitWave = false;
        updateWaveShader(0);
        // In engineOnly mode, the engine either pauses engine time and stays WAITING, or goes
        // straight to PLAYING without calling Play.
        if (AppParams.Instance.engineOnly)
        {
            if (AppParams.Instance.PauseBetweenEachWave)
            {
                PauseEngineTime();
            }
            else
            {
                this.__state = EngineState.PLAYING;
            }
        }
    }

    /// <summary>
    /// The wind coefficient from direction, force and offshore direction sets the shader's
    /// choppiness and is passed to the wave. The camera needs the loaded wave's resolution, width
    /// and start position. waveCtrl.Init then uses the camera's minimum column before the rider is
    /// reset and its display is built.
    /// </summary>
    public void loadWave(string _xmlWave, string _xmlParams,
        int _windDirection, float _windForce, int _spotOffshoreDirection,
        int _weather, int _bottomType, float _deltaHeight)
    {
        if (AppParams.Instance.logWave) Debug.Log("[YRGameEngine] - Loading Wave ...");
        float windCoef = YRMeteoUtils.CalculateWindCoef(_windDirection, _windForce, _spotOffshoreDirection);
        if (AppParams.Instance.logEnvironment)
            Debug.Log("[YRGameEngine LoadWave] - Wind Coeff : "+windCoef);
        // Shader and reset 
        __waveShader.setChoppy(windCoef);
        __waveShader.reset();
        __state = EngineState.WAITING;
        
        __scoreManager.reset();
        __waveCtrl.loadWave(_xmlWave, _xmlParams, windCoef, _bottomType, _deltaHeight);
        __cameraCtrl.loadWave(__waveCtrl.getWave().getResol(),
            __waveCtrl.getWaveModel().getWidth(), 0, __waveCtrl.getWaveModel().getXDepart());
        YREnvironment.Instance.LoadWaveShaderInfo(_xmlWave);
        if (AppParams.Instance.logEnvironment) Debug.Log("[YRGameEngine] - Load Decors");
        __decorManager.loadDecor(_xmlWave);
        int minCol = __cameraCtrl.getMinColomn();
        __waveCtrl.Init(minCol);
        __riderCtrl.reset(__waveCtrl);
        __riderCtrl.InitRiderDisplay();
        __cameraCtrl.setSkyColor(__waveCtrl.getSkyColor());
        ResetKeySequence();
        __fallingTime = 0f;
        __stopPlaying = false;
        __exitWave = false;

        updateWaveShader(0);
        if(AppParams.Instance.logWave)
        Debug.Log("[YRGameEngine] - Wave loaded !");
    }

    public float getWaveWidth()
    {
        return __waveCtrl.getWaveModel().getWidth();
    }

    // Trick zone
    public YRWaveArea GetArea()
    {
        return __riderCtrl.currentArea;
    }

    /// <summary>
    /// Pushes rider, camera and wave state into the shader, then advances it by _dt. The fall value
    /// sent is one minus the rider's fall coefficient.
    /// </summary>
    protected void updateWaveShader(float _dt)
    {
        if (__zoneDrawEnabled)
        {
            Vector4 zone = __riderCtrl.getZoneForTrick(__zoneDrawIdTrick, 1, 0.75f);
            __waveShader.setZoneInfos(zone);
        }
        __waveShader.setFallCoef(1.0f - __riderCtrl.getFallCoef());
        __waveShader.setRiderFoam(__riderCtrl.isInFoam());
        __waveShader.setRiderObject(__riderCtrl.get3DObject());
        __waveShader.setActiveCam(__cameraCtrl.getActiveCam());
        __waveShader.setWaveSize(__waveCtrl.getHeightMax());
        __waveShader.setDecalTrigger(__cameraCtrl.getNbColsDecal());
        __waveShader.setBreakingTime(__waveCtrl.getBreakingTimes());
        __waveShader.setHollows(__waveCtrl.getHollows());
        __waveShader.setRiderSpeed(__riderCtrl.getSpeed());
        __waveShader.setRiderState(__riderCtrl.GetState());
        __waveShader.setRiderXSpeed(__riderCtrl.getSignedXSpeed());
        __waveShader.setRiderFall(__riderCtrl.isFalling());
        __waveShader.updateShader(_dt);
    }

    public void setParamsForZoneDraw(YRTrickName _idTrick)
    {
        __zoneDrawIdTrick = _idTrick;
    }

    public void enableZoneDraw()
    {
    }

    public void disableZoneDraw()
    {
        Debug.Log("disableZoneDraw");
    }

    public void changeSkyBox(int _idSkyBox)
    {
        __waveShader.changeSkyBox(_idSkyBox);
    }

    /// <summary>
    /// Returns true for any id, so getBestGraphics always takes its first branch.
    /// </summary>
    public bool isShaderSupported(int _idShader)
    {
        return true;
    }

    public void enableSpit(bool _enable)
    {
        __waveCtrl.enableSpit(_enable);
    }

    public void enableFoam(bool _enable)
    {
        __waveCtrl.enableFoam(_enable);
    }

    public void enableCrests(bool _enable)
    {
        __waveCtrl.enableCrests(_enable);
    }

    public float getRiderX()
    {
        return __riderCtrl.x;
    }

    public float getRiderY()
    {
        return __riderCtrl.y;
    }

    public void setRiderY(float _y)
    {
        __riderCtrl.y = _y;
    }

    /// <summary>
    /// Speed as a fraction of the maximum. For example, speed 6 with maximum 12 gives 0.5.
    /// </summary>
    public float getRiderSpeed()
    {
        return __riderCtrl.getSpeed() / __riderCtrl.getMaxSpeed();
    }
    
    /// <summary>
    /// Magnitude only; the sign of the horizontal speed is dropped.
    /// </summary>
    public float GetRiderXSpeed()
    {
        return Mathf.Abs(__riderCtrl.getSignedXSpeed());
    }

    public float getRiderMaxSpeed()
    {
        return __riderCtrl.getMaxSpeed();
    }

    public float getRiderBalance()
    {
        return __riderCtrl.getBalance();
    }

    public bool isRiderInFoam()
    {
        return __riderCtrl.isInFoam();
    }

    public float getRiderFallProgression()
    {
        return __riderCtrl.getFallCoef();
    }

    public void setSkills(Dictionary<string, float> _skills)
    {
        __riderCtrl.setSkills(_skills);
    }

    /// <summary>
    /// The same dictionary goes to both the rider and the score manager.
    /// </summary>
    public void setTricks(Dictionary<YRTrickName, YRTrick> _tricks)
    {
        __riderCtrl.setTricks(_tricks);
        __scoreManager.setTricks(_tricks);
    }

    public void enableSpray(bool _enable)
    {
        __riderCtrl.enableSpray(_enable);
    }
    
    /// <summary>
    /// The camera is pointed at the rider's 3D object again after the meshes change. Fins default
    /// to -1 and null.
    /// </summary>
    public void setTexturesAndMeshes(int _idMeshBody, int _idMeshBoard, Texture _textBody, Texture _textBoard, int _idMeshFins = -1, Texture _textFins = null)
    {
        __riderCtrl.setTexturesAndMeshes(_idMeshBody, _idMeshBoard, _textBody, _textBoard, _idMeshFins, _textFins);
        __cameraCtrl.set3DObject(__riderCtrl.get3DObject());
    }
    
    public void changeCamToGoPro()
    {
        __cameraCtrl.toGoPro();
    }
    
    public void changeCamToFace()
    {
        __cameraCtrl.ToCamFace();
    }

    /// <summary>
    /// No switch happens while falling. The index cycles through the names for the rider's side:
    /// with 3 cameras, index 2 becomes 3 % 3 = 0. The dictionary must hold at least one camera,
    /// since the index is taken modulo its count.
    /// </summary>
    public void ChangeCam()
    {
        if (__riderCtrl.isFalling()) return;

        Dictionary<string, YRCameraParams> camChoices = null;
        if (__riderCtrl.isGoingLeft)
        {
            camChoices = getCamerasList(YRCameraSide.LEFT);
        }
        else
        {
            camChoices = getCamerasList(YRCameraSide.RIGHT);
        }

        if (camChoices == null) { Debug.LogError("NO CAM !"); return; }

        List<string> camNames = camChoices.Keys.ToList();
        currentCamera++;

        currentCamera %= camNames.Count;
        SwitchCamera(camNames[currentCamera]);
    }

    /// <summary>
    /// Steps the index back, never below 0: 2 becomes 1, and 0 stays 0. From an index of 1 or more,
    /// the next ChangeCam lands on the camera that was selected before.
    /// </summary>
    public void ResetCam()
    {
        if (AppParams.Instance.logCameras) Debug.Log("[YRGameEngine] - Reset Cam");
        currentCamera = Mathf.Max(0,currentCamera-1);
    }

    public void disableCams()
    {
        __cameraCtrl.DisableCams();
    }

    public Dictionary<string, YRCameraParams> getCamerasList()
    {
        return __cameraCtrl.GetAllCameras();
    }

    public Dictionary<string, YRCameraParams> getCamerasList(YRCameraSide side)
    {
        return __cameraCtrl.GetAllCameras(side);
    }

    public void SwitchCamera(string _camName)
    {
        if (AppParams.Instance.logCameras)
        {
            Debug.Log("Switch to " + _camName);
            NGUIDebug.Log("Switch to " + _camName);
        }
        __cameraCtrl.SwitchCamera(_camName);
    }
    
    private void HideWavePlane()
    {
        YREnvironment.Instance.wavePatch.SetActive(false);
    }
    private void ShowWavePlane()
    {
        YREnvironment.Instance.wavePatch.SetActive(true);
    }

    public float getScore()
    {
        return __scoreManager.getScore();
    }
    
    public YRScoreManager getScoreManager()
    {
        return __scoreManager;
    }

    /// <summary>
    /// These flags last only until resetController runs in the next update.
    /// </summary>
    public void SetLeft(bool _left)
    {
        __leftKeyIsDown = _left;
    }

    public void SetUp(bool _up)
    {
        __upKeyIsDown = _up;
    }

    public void SetRight(bool _right)
    {
        __rightKeyIsDown = _right;
    }
    
    public void SetDown(bool _down)
    {
        __downKeyIsDown = _down;
    }

    public void SetBrake(bool _brake)
    {
        __brakeKeyIsDown = _brake;
    }

    public void SetCutback(bool _cutback)
    {
        __cutbackKeyIsDown = _cutback;
    }

    /// <summary>
    /// Looks up an external two-key sequence. A sequence that matches no trick is ignored.
    /// </summary>
    public void launchTrick(KeyCode[] _trick)
    {
        YRTrickName idTrick = __keyConfig.findTrickFromSequence(_trick);
        if(idTrick != YRTrickName.NONE)
            __riderCtrl.launchTrick(idTrick);
    }

    public void setKeys(YRTrickName[] _slotToTrick, KeyCode[][] _slotToKey, Hashtable _stdKeys, Dictionary<YRSwipeDirection, YRTrickName> _gestureSlots)
    {
        __keyConfig.setKeys(_slotToTrick, _slotToKey, _stdKeys, _gestureSlots);
    }

    public Dictionary<YRSwipeDirection, YRTrickName> GetGestureSlots()
    {
        return __keyConfig.GetGestureSlots();
    }
    
    /// <summary>
    /// Fill-rate thresholds pick the quality level. Below 3000 gives shader 1 with shadows 3. From
    /// 3000 up, the result is shader 2 with shadows 2, adding aliasing 2 above 5000. Example: fill
    /// rate 4000 gives "wave" "3", "shadows" "2" and "aliasing" "0". All values are strings, and
    /// "wave" is the shader index plus one.
    /// </summary>
    public Hashtable getBestGraphics()
    {
        int shader = 0;
        int shadows = 3;
        int aliasing = 0;
        if (isShaderSupported(2))
        {
            if (SystemInfo.graphicsPixelFillrate < 3000)
            {
                shader = 1;
                shadows = 3;
            }
            else
            {
                shader = 2;
                shadows = 2;
                if (SystemInfo.graphicsPixelFillrate > 5000)
                {
                    aliasing = 2;
                }
            }
        }
        else if (isShaderSupported(1))
        {
            shader = 1;
            shadows = 2;
        }
        else if (isShaderSupported(0))
        {
            shader = 0;
            shadows = 1;
        }
        var h = new Hashtable();
        
        h.Add("wave", (shader + 1).ToString());
        h.Add("shadows", shadows.ToString());
        h.Add("aliasing", aliasing.ToString());
        h.Add("show_foam", "1");
        h.Add("show_spit", "1");
        h.Add("show_spray", "1");
        h.Add("show_crest", "0");
        h.Add("show_crest_spray", "0");
        return h;
    }

    public string getTrickScreenName(YRTrickName _index)
    {
        return __riderCtrl.getTrickScreenName(_index);
    }

    public void setShader(int _idShader)
    {
        __waveShader.setShader(_idShader);
    }

    }
