/*
 * Drives a rider's Unity Animation component with a per-frame state machine. Gameplay calls the
 * public methods (StartPreTakeOff, SpeedUp, GoUp, Jump, Land, Crash and others), which set flags,
 * timestamps and callbacks. Update reads riderState each frame and passes control to one per-state
 * method, which plays, fades or blends clips and may move riderState on. Clip names come from
 * animationMap, which subclasses fill in FillAnimationMapping, and most names are prefixed with
 * SideAnimation(). The callbacks given for pre-take-off, landing and crash run when the matching
 * timer runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class RiderAnimController: MonoBehaviour {
	/// <summary>
	/// When true, the paddling state moves to TAKE_OFF on its next frame.
	/// </summary>
	public bool takeOff { get; set; }
	public bool bottomTakeOff { get; set; }
	public bool lateTakeOff { get; set; }
	public bool isInPreTakeOff { get; set; }
	public bool isInTakeOff { get; set; }
	/// <summary>
	/// Time.time when a pre-take-off began; the take-off state compares elapsed time against
	/// preTakeOffLength, which subclasses can set.
	/// </summary>
	public float preTakeOffTime = 0f;
	protected float preTakeOffLength = 0f;
	/// <summary>
	/// Runs when the pre-take-off time has elapsed, just before EndPreTakeOff and StartTakeOff.
	/// </summary>
	public System.Action PreTakeOffAction = null;

	// Boolean
	public bool isGoingLeft = false;
	public bool isSpeedingUp = false;
	public bool isSlowingDown = false;
	public float speedFactor = 0;
	/// <summary>
	/// GoUp stores the coefficient and GoDown stores its negation. The on-wave state compares it
	/// with the configured thresholds. Going up, the blend weight is verticalFactor * 20. Going
	/// down, it is verticalFactor * -20, so the weight stays positive; for example, -0.3 gives a
	/// weight of 6.
	/// </summary>
	public float verticalFactor = 0;
	public bool tube = false;
	float startClaimTime = 0f;

	public Animation riderAnim;
	public YRRiderState riderState;

	// 2014.07.09 : New IGF animations system
	protected Dictionary<YRRiderAnimation, string> animationMap;

	private bool logAnims = false;

	// Crash
	protected System.Action CrashAction;
	public YRCrashType crashType = YRCrashType.DEFAULT_CRASH;
	/// <summary>
	/// Null means the crash clip has not been picked yet. UpdateCrashState picks it on the first
	/// crash frame and resets it to null at the end, so the next crash picks again from its own
	/// crashType.
	/// </summary>
	protected YRRiderAnimation? crashAnim = null;
    protected float crashTime;
    protected float crashLength;
	/// <summary>
	/// Crash types missing from this map fall back to DEFAULT_CRASH.
	/// </summary>
	protected Dictionary<YRCrashType, YRRiderAnimation> crashAnimationMapping;
	public bool crash { get; set; }
	
	// Landing
	public bool landed { get; set; }
    protected System.Action LandingAction;
    protected float landTime;
    protected float landLength;
	public bool isInTrick { get; set; }
	public YRTrickName landingTrick { get; set; }

	public bool cutback { get; set; }
	// 2014.11.06 - Cutback phase names : ToTop, ToVertical, ToBack, ToShortEnd, ToFullEnd, ToReverseEnd
	public string cutbackPhase { get; set; } 
	public bool reverseCutback { get; set; }
	
	/// <summary>
	/// Unity runs Awake before Start, so both maps exist before FillAnimationMapping adds to them.
	/// </summary>
	protected void Awake() {
		animationMap = new Dictionary<YRRiderAnimation, string>();
		crashAnimationMapping = new Dictionary<YRCrashType, YRRiderAnimation>();
	}

	/// <summary>
	/// animsConfigs is loaded here, and the on-wave and in-air states read it.
	/// </summary>
	protected void Start() {
		FillAnimationMapping();
		FillGlobalParameters();
		FillParameters();
		logAnims = AppParams.Instance.logAnims;
	}
	
	/// <summary>
	/// Runs exactly one state method per frame; a state not listed here does nothing.
	/// </summary>
	protected void Update() {
		
		switch(riderState) {
		case YRRiderState.PADDLING:
			UpdatePaddlingState();
			break;
		case YRRiderState.TAKE_OFF:
			UpdateTakeOffState();
			break;
		case YRRiderState.LATE_TAKE_OFF:
			UpdateLateTakeOffState();
			break;
		case YRRiderState.ON_WAVE:
			UpdateOnWaveState();
			break;
		case YRRiderState.IN_AIR:
			UpdateInAirState();
			break;
		case YRRiderState.CRASH:
			UpdateCrashState();
			break;
		}
	}

	/// <summary>
	/// Plays the sided clip and stops every other clip; a missing mapping is logged and skipped.
	/// </summary>
	protected void PlayAnim(YRRiderAnimation anim) {
		// 2014.07.09 : New IGF animations system
		if(!IsAnimationMapReady(anim)) {
			return;
		}
		riderAnim.Play(SideAnimation() + animationMap[anim], PlayMode.StopAll);
		if(logAnims)
			Debug.Log("Play Anim : " + Enum.GetName(typeof(YRRiderAnimation), anim));
	}

	/// <summary>
	/// Same as PlayAnim, but uses the mapped clip name without the side prefix.
	/// </summary>
	protected void PlayAnimUnsided(YRRiderAnimation anim) {
		// 2014.07.09 : New IGF animations system
		if(!IsAnimationMapReady(anim)) {
			return;
		}
		riderAnim.Play(animationMap[anim], PlayMode.StopAll);
		if(logAnims)
			Debug.Log("Play Anim Unsided : " + Enum.GetName(typeof(YRRiderAnimation), anim));
	}

	public abstract void LaunchAirLoutre(float time);
	public abstract void LaunchLateTakeOff(float time);
	public abstract void LaunchTrick(YRTrickName trick, float time);
	public abstract void LaunchReception(YRTrickName trick);

	protected void CrossFadeAnim(YRRiderAnimation anim, float fadeTime) {
		// 2014.07.09 : New IGF animations system
		if(!IsAnimationMapReady(anim)) {
			return;
		}
		riderAnim.CrossFade(SideAnimation() + animationMap[anim], fadeTime);
		if(logAnims)
			Debug.Log("CrossFade Anim 1 : " + Enum.GetName(typeof(YRRiderAnimation), anim));
	}

	/// <summary>
	/// Does no fade. It stops all clips, samples the sided clip's pose at time fadeTime, then
	/// disables the state, leaving that pose on the rider.
	/// </summary>
	protected void CrossFadeAnim2(YRRiderAnimation anim, float fadeTime) {
		// 2014.08.06 : New IGF animations system
		if(!IsAnimationMapReady(anim)) {
			return;
		}
		Debug.Log("FadeTime : " + fadeTime);
		string s = SideAnimation() + animationMap[anim];
		riderAnim.Stop();
		riderAnim[s].time = fadeTime;
		riderAnim[s].enabled = true;
		riderAnim.Sample();
		riderAnim[s].enabled = false ;
	}

	/// <summary>
	/// Scales playback so the clip lasts duration seconds. For example, a 2 s clip with duration
	/// 0.5 gets speed 4; duration must be positive. Stopping first means the fade starts from no
	/// playing clip.
	/// </summary>
	protected void CrossFadeAnim(YRRiderAnimation anim, float fadeTime, float duration) {
		// 2013.12.12 : New IGF animations system
		if(!IsAnimationMapReady(anim)) {
			return;
		}
		string s = SideAnimation() + animationMap[anim];
		AnimationState a = riderAnim[s];
		if(logAnims)
			Debug.Log("Length : " + a.length + ", duration : " + duration);
		float speed = a.length / duration;
		a.speed = speed;
		if(logAnims)
			Debug.Log("Launch " + s + ", speed : " + speed + "s");
		riderAnim.Stop();
		riderAnim.CrossFade(s, fadeTime);
		if(logAnims)
			Debug.Log("CrossFade Anim 2 : " + Enum.GetName(typeof(YRRiderAnimation), anim));
	}

	/// <summary>
	/// Skips the IsAnimationMapReady check, so the animation must already be in animationMap.
	/// </summary>
	protected void BlendAnim(YRRiderAnimation anim, float weight) {
		// 2014.07.09 : New IGF animations system
		riderAnim.Blend(SideAnimation() + animationMap[anim], weight);
		if(logAnims)
			Debug.Log("Blend Anim : " + Enum.GetName(typeof(YRRiderAnimation), anim));
	}

	// 2014.07.09 : New IGF animations system
	protected abstract void FillAnimationMapping();

	// 2014.07.09 : New IGF animations system
	protected abstract void FillParameters();


	// 2014.07.09 : New IGF animations system
	private bool IsAnimationMapReady(YRRiderAnimation animName) {
		bool b = animationMap.ContainsKey(animName);
		if(!b) {
			Debug.Log(animName + " not found");
		}
		return b ;
	}

	protected virtual void UpdatePaddlingState() {
		PlayAnim(YRRiderAnimation.PADDLING);
		if(takeOff)
		{
			riderState = YRRiderState.TAKE_OFF;
		}
	}

	/// <summary>
	/// Runs three phases in order. Pre-take-off lasts until preTakeOffLength has elapsed. Take-off
	/// lasts until EndTakeOff clears isInTakeOff. The exit then goes to ON_WAVE, playing the
	/// bottom-out clip after a bottom take-off.
	/// </summary>
	protected virtual void UpdateTakeOffState() {

		if(isInPreTakeOff)
		{
			CrossFadeAnim(YRRiderAnimation.PRE_TAKE_OFF, 0.2f);
			if(Time.time - preTakeOffTime > preTakeOffLength)
			{
				if(PreTakeOffAction!=null) {
					PreTakeOffAction();
				}
				// The callback runs before the flags change, so it still sees isInPreTakeOff as
				// true.
				EndPreTakeOff();
				StartTakeOff();
			}
		} 
		else if(isInTakeOff)
		{
			if(bottomTakeOff)
				CrossFadeAnim(YRRiderAnimation.TAKE_OFF_BOTTOM_IN, 0.2f);
			else
				CrossFadeAnim(YRRiderAnimation.TAKE_OFF, 0.2f);
		} 
		else
		{
			if(bottomTakeOff)
				PlayAnim(YRRiderAnimation.TAKE_OFF_BOTTOM_OUT);
			riderState = YRRiderState.ON_WAVE;
		}
	}

	protected void UpdateLateTakeOffState() {

		if(landed) {
			PlayAnim(YRRiderAnimation.LATE_TAKE_OFF_OUT);
			// Looks the clip up by its sided name and refreshes the length on every landed
			// frame.
			if(riderAnim != null && animationMap.ContainsKey(YRRiderAnimation.LATE_TAKE_OFF_OUT))
				landLength = riderAnim.GetClip(SideAnimation() + animationMap[YRRiderAnimation.LATE_TAKE_OFF_OUT]).length;
		}
			
		// For example, landLength 1.5 moves to ON_WAVE 1.2 s after Land. Unlike the in-air state,
		// LandingAction is not cleared here.
		if(Time.time - landTime > landLength * 0.8f) { // Reception anim is fast
			// Landing during wave
			if(LandingAction!=null) {
				LandingAction();
			}
			riderState = YRRiderState.ON_WAVE;
		}
	}

	/// <summary>
	/// Tube riding takes priority. Otherwise, outside a trick, the base glide is faded in, a speed-
	/// and slope-based blend is added, and the cutback phase clip is laid on top. Any frame with
	/// landed false moves to IN_AIR.
	/// </summary>
	protected void UpdateOnWaveState() {

		if(tube) {
			CrossFadeAnim(YRRiderAnimation.GLISSE, 1);
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_TUBE, 0.3f);
		}
		else if(!isInTrick){
			CrossFadeAnim(YRRiderAnimation.GLISSE, 0.5f);
			if(isSpeedingUp)
			{
				if(verticalFactor > animsConfigs.verticalFactorToUpAnim) {
					BlendAnim(YRRiderAnimation.ACCEL_UP, verticalFactor * 20f);
				}
				else if(verticalFactor < animsConfigs.verticalFactorToDownAnim) {
					BlendAnim(YRRiderAnimation.ACCEL_DOWN, verticalFactor * -20f);
				}
				else {
					// Between the up and down thresholds, the flat clip is blended at a fixed
					// weight of 10.
					BlendAnim(YRRiderAnimation.ACCEL, 10f);
				}
			}
			else if(isSlowingDown)
			{
				if(verticalFactor > animsConfigs.verticalFactorToUpAnim) {
					BlendAnim(YRRiderAnimation.BRAKE_UP, verticalFactor * 20f);
				}
				else if(verticalFactor < animsConfigs.verticalFactorToDownAnim) {
					BlendAnim(YRRiderAnimation.BRAKE_DOWN, verticalFactor * -20f);
				}
				else {
					BlendAnim(YRRiderAnimation.BRAKE, 10f);
				}
			}
			else
			{
				if(verticalFactor > animsConfigs.verticalFactorToUpAnim) {
					BlendAnim(YRRiderAnimation.GLISSE_UP, verticalFactor * 20f);
				}
				else if(verticalFactor < animsConfigs.verticalFactorToDownAnim) {
					BlendAnim(YRRiderAnimation.GLISSE_DOWN, verticalFactor * -20f);
				}
			}
			
			if(cutback) {
				// 2014.11.05 - Cutback
				if(cutbackPhase == "ToTop") {
					CrossFadeAnim(YRRiderAnimation.CUTBACK_START, 0.1f);
				} else if(cutbackPhase == "ToVertical") {
					CrossFadeAnim(YRRiderAnimation.CUTBACK_VERTICAL, 0.1f);
				} else if(cutbackPhase == "ToBack") {
					CrossFadeAnim(YRRiderAnimation.CUTBACK_BACK, 0.1f);
				} else if(cutbackPhase == "ToShortEnd") {
					CrossFadeAnim(YRRiderAnimation.CUTBACK_SHORT_END, 0.3f);
				} else if(cutbackPhase == "ToFullEnd") {
					CrossFadeAnim(YRRiderAnimation.CUTBACK_FULL_END, 0.1f);
				} else if(cutbackPhase == "ToReverseEnd") {
					// Invoke calls a method named ReleaseTrick on this component 0.5 s later.
					// Until isInTrick is cleared, this whole glide branch is skipped.
					isInTrick = true;
					Invoke("ReleaseTrick", 0.5f);
					PlayAnim(YRRiderAnimation.CUTBACK_REVERSE_END);
				}
			}
		} 
		
		if(!landed) {
			riderState = YRRiderState.IN_AIR;
		}
	}
	
	/// <summary>
	/// Does nothing until Land sets landed; after that, LaunchReception is called on every frame.
	/// </summary>
	protected void UpdateInAirState() {
		if(landed) {
			LaunchReception(landingTrick);
			// Example: landLength 1.2 and receptionAnimSpeed 2 start LandingAction at 0.6 s and
			// return to ON_WAVE after 1.2 s. LandingAction runs once, then is cleared.
			if(Time.time - landTime > landLength / animsConfigs.receptionAnimSpeed) { // Reception anim is fast
				// Landing during wave
				if(LandingAction!=null) {
					// Clearing the field before the call keeps a new action that the callback sets
					// through Land.
					System.Action action = LandingAction;
					LandingAction = null;
					action();
				}
				if(Time.time - landTime > landLength) { // Back to glide if trick is finished
					riderState = YRRiderState.ON_WAVE;
				}
			}
		}
	}
	
	/// <summary>
	/// Picks and measures the crash clip once per crash and fades it in each frame. Once
	/// crashLength has passed since crashTime, it resets the crash state, calls CrashAction and
	/// returns to ON_WAVE.
	/// </summary>
	protected void UpdateCrashState() {

		// Map crashType to correct anim
		if(crashAnim == null) {
			if(crashAnimationMapping == null) {
				crashAnim = YRRiderAnimation.DEFAULT_CRASH;
			} else if(!crashAnimationMapping.ContainsKey(crashType))  {
				crashAnim = YRRiderAnimation.DEFAULT_CRASH;
			} else {
				crashAnim = crashAnimationMapping[crashType];
			}

			if(logAnims)
				Debug.Log("left_" + animationMap[(YRRiderAnimation)crashAnim]);

			try {
				// The length always comes from the "left_" clip. If the lookup throws, 0.5 s is
				// used instead.
				crashLength = riderAnim.GetClip("left_" + animationMap[(YRRiderAnimation)crashAnim]).length;
			} catch {
				crashLength = 0.5f;
			}
		}

		CrossFadeAnim((YRRiderAnimation)crashAnim, 0.2f);

		if(crash && Time.time - crashTime > crashLength) {
			crash = false;
			// Resetting the type means a later Crash(action) without a type uses DEFAULT_CRASH.
			crashType = YRCrashType.DEFAULT_CRASH;
			crashAnim = null;
			CrashAction();
			riderState = YRRiderState.ON_WAVE;
		}
	}
	
	/// <summary>
	/// Setting landed to true keeps the first on-wave frame from jumping straight to IN_AIR.
	/// </summary>
	public void InitAnimState() {
		// Init state
		riderState = YRRiderState.PADDLING;
		takeOff = false;
		isInPreTakeOff = false;
		isInTakeOff = false;
		lateTakeOff = false;
		isSpeedingUp = false;
		isSlowingDown = false;
		speedFactor = 0;
		verticalFactor = 0;
		cutback = false;
		tube = false;
		crash = false;
		landed = true;
	}
	
	/// <summary>
	/// PRE_TAKE_OFF then plays until preTakeOffLength has elapsed since now, and then action runs.
	/// </summary>
	public virtual void StartPreTakeOff(System.Action action) {
		takeOff = true;
		lateTakeOff = false;
		isInPreTakeOff = true;
		preTakeOffTime = Time.time;
		PreTakeOffAction = action;
	}
	
	public virtual void EndPreTakeOff() {
		isInPreTakeOff = false;
	}

	public virtual void StartPreBottomTakeOff(System.Action action) {
		takeOff = true;
		bottomTakeOff = true;
		lateTakeOff = false;
		isInPreTakeOff = true;
		preTakeOffTime = Time.time;
		PreTakeOffAction = action;
	}

	/// <summary>
	/// Still enters through the TAKE_OFF state from paddling; only lateTakeOff differs.
	/// </summary>
	public virtual void StartPreLateTakeOff(System.Action action) {
		takeOff = true;
		lateTakeOff = true;
		isInPreTakeOff = true;
		preTakeOffTime = Time.time;
		PreTakeOffAction = action;
	}

	/// <summary>
	/// The take-off clip plays until EndTakeOff is called.
	/// </summary>
	public virtual void StartTakeOff() {
		takeOff = true;
		isInTakeOff = true;
		lateTakeOff = false;
	}
	
	public void StartLateTakeOff() {
		takeOff = true;
		isInTakeOff = true;
		lateTakeOff = true;
	}

	public void EndTakeOff() {
		isInTakeOff = false;
	}
	
	public void SpeedUp(float speedFact) {
		isSpeedingUp = true;
		speedFactor = speedFact;
	}
	
	public void StopSpeedUp() {
		isSpeedingUp = false;
	}
	
	public void SlowDown(float speedFact) {
		isSlowingDown = true;
		speedFactor = speedFact;
	}

	public void StopSlowDown() {
		isSlowingDown = false;
	}

	public void GoDown(float rotationCoef) {
		verticalFactor = -rotationCoef;
	}

	public void GoUp(float rotationCoef) {
		verticalFactor = rotationCoef;
	}

	public void CutBack() {
		cutback = true;
	}

	public void SetReverseCutBack() {
		reverseCutback = true;
	}

	public void StopCutBack() {
		cutback = false;
	}
	
	public void StartTube() {
		tube = true;
		startClaimTime = Time.time;
	}
	
	public void StopTube() {
		tube = false;
	}
	
	/// <summary>
	/// On its next frame, the on-wave state sees landed as false and moves to IN_AIR.
	/// </summary>
	public void Jump() {
		if(logAnims)
			Debug.Log("Rdr Anim ctrl - Jump");
		landed = false;
	}
	
	/// <summary>
	/// The trick is passed to LaunchReception while in the air.
	/// </summary>
	public void Land(YRTrickName trickName, System.Action action) {
		landingTrick = trickName;
		Land(action);
	}
	
	/// <summary>
	/// landTime starts the reception timers in IN_AIR and LATE_TAKE_OFF, and action replaces any
	/// pending landing action.
	/// </summary>
	public void Land(System.Action action) {
		if(logAnims)
			Debug.Log("Anim Land");
		landed = true;
		landTime = Time.time;
		LandingAction = action;
	}

	/// <summary>
	/// Switches to CRASH at once, whatever the current state.
	/// </summary>
	public void Crash(System.Action action) {
		if(logAnims)
			Debug.Log("Anim Crash");
		crash = true;
		crashTime = Time.time;
		CrashAction = action;
		riderState = YRRiderState.CRASH;
	}

	public void Crash(YRCrashType crashType, System.Action action) {
		this.crashType = crashType;
		Crash(action);
	}

	/// <summary>
	/// UpdateOnWaveState compares the phase against fixed strings; an unknown phase plays no
	/// cutback clip.
	/// </summary>
	public void SetCutbackPhase(string phase) {
		cutbackPhase = phase;
	}
	
	protected void FillGlobalParameters() {
		animsConfigs = GlobalConfigs.Instance.animConfigs;
	}
	
	private AnimationGlobalConfigs animsConfigs;

	/// <summary>
	/// The prefix put in front of mapped clip names by the sided play, fade and blend calls.
	/// </summary>
	protected abstract string SideAnimation();
}
