/*
 * Drives the bodyboard rider's animations. Each Launch method flags a trick as running,
 * cross-fades to its clip with a 0.1 fade over the given duration, and schedules ReleaseTrick to
 * clear the flag once that duration has passed. LaunchReception then picks the landing clip that
 * matches the trick just performed. FillAnimationMapping and FillParameters fill the inherited
 * tables that turn animation and crash keys into clip names, and read clip lengths from riderAnim.
 * SideAnimation supplies the left or right prefix that tells mirrored clips apart.
 */
using UnityEngine;
using System;

public class BodyboarderAnimController: RiderAnimController  {	

	public BodyboarderAnimController() : base () {
	}
	
	// ####################################################
	// ## Tricks
	// ####################################################
	
	public override void LaunchAirLoutre(float time) {
		// isInTrick stays true until the ReleaseTrick scheduled on the next line runs, time
		// seconds later.
		isInTrick = true;
		// Invoke finds the method by its string name, so renaming ReleaseTrick breaks the timer
		// without a compile error. Each launch schedules its own call and none cancels an earlier
		// one, so a release still pending from a previous trick can clear the flag first.
		Invoke("ReleaseTrick",time);
		CrossFadeAnim(YRRiderAnimation.AIR_LOUTRE,0.1f,time);
	}
	
	public override void LaunchLateTakeOff(float time) {
		// Logs on every call, unlike LaunchTrick, which logs only when AppParams.logAnims is set.
		Debug.Log("Launch Late Take Off, duration : " + time);
		// Besides the trick flag, a late take-off also switches riderState and marks the rider as
		// not landed, which LaunchAirLoutre and LaunchTrick leave untouched.
		riderState = YRRiderState.LATE_TAKE_OFF;
		landed = false;
		isInTrick = true;
		Invoke("ReleaseTrick",time);
		CrossFadeAnim(YRRiderAnimation.LATE_TAKE_OFF_IN,0.1f,time);
	}
	
	public override void LaunchTrick(YRTrickName trick,float time) {
		if(AppParams.Instance.logAnims)
		{
			Debug.Log("LaunchTrick " + Enum.GetName(typeof(YRTrickName),trick) + ", duration : " + time);
		}
		// NONE returns before isInTrick is set, so no release is scheduled and no clip plays.
		if(trick == YRTrickName.NONE)
		{
			return;	
		}

		// Set for any trick other than NONE, even one with no branch below; such a trick keeps
		// isInTrick true for time seconds but plays no animation.
		isInTrick = true;
		Invoke("ReleaseTrick",time);
		if(AppParams.Instance.logAnims)
		{
			Debug.Log("Launch Trick " + Enum.GetName(typeof(YRTrickName),trick));
		}
		// Each bodyboard trick maps to exactly one trick clip with the same 0.1 crossfade; the
		// matching landing clip is chosen later by LaunchReception.
		if(trick == YRTrickName.FORWARD_SPIN_BODYBOARD)
		{
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_FORWARD_SPIN,0.1f,time);
		}
		else if(trick == YRTrickName.REVERSE_SPIN_BODYBOARD)
		{
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_REVERSE_SPIN,0.1f,time);
		}
		else if(trick == YRTrickName.EL_ROLLO_BODYBOARD)
		{
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_ROLLO,0.1f,time);
		}
		else if(trick == YRTrickName.BACKFLIP_BODYBOARD)
		{
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_BACKFLIP,0.1f,time);
		}
		else if(trick == YRTrickName.FORWARD_AIR_BODYBOARD)
		{
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_FORWARD_AIR,0.1f,time);
		}
		else if(trick == YRTrickName.REVERSE_AIR_BODYBOARD)
		{
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_REVERSE_AIR,0.1f,time);
		}
		else if(trick == YRTrickName.INVERT_AIR_BODYBOARD)
		{
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_INVERT_AIR,0.1f,time);
		}
		else if(trick == YRTrickName.ARS_BODYBOARD)
		{
			CrossFadeAnim(YRRiderAnimation.BODYBOARD_ARS,0.1f,time);
		}
	}
	
	/// <summary>
	/// Chooses the landing clip for the trick just performed, without touching isInTrick.
	/// </summary>
	public override void LaunchReception(YRTrickName trick) {
		// NONE plays the default landing but does not return; the chain below has no NONE branch,
		// so nothing else plays, though the trick name is still logged.
		if(trick == YRTrickName.NONE)
		{
			if(AppParams.Instance.logAnims)
			{
				Debug.Log("Launch Anim Recep Default");
			}
			PlayAnim(YRRiderAnimation.DEFAULT_LANDING);
		}
		if(AppParams.Instance.logAnims)
		{
			Debug.Log("Launch Anim Recep " + Enum.GetName(typeof(YRTrickName),trick) );
		}
		// Only the rollo, backflip, the three airs and ARS have landing clips; the two spins and
		// any other trick match no branch and play no landing clip here.
		if(trick == YRTrickName.EL_ROLLO_BODYBOARD)
		{
			PlayAnim(YRRiderAnimation.BODYBOARD_ROLLO_LANDING);
		}
		else if(trick == YRTrickName.BACKFLIP_BODYBOARD)
		{
			PlayAnim(YRRiderAnimation.BODYBOARD_BACKFLIP_LANDING);
		}
		else if(trick == YRTrickName.FORWARD_AIR_BODYBOARD)
		{
			PlayAnim(YRRiderAnimation.BODYBOARD_FORWARD_AIR_LANDING);
		}
		else if(trick == YRTrickName.REVERSE_AIR_BODYBOARD)
		{
			PlayAnim(YRRiderAnimation.BODYBOARD_REVERSE_AIR_LANDING);
		}
		else if(trick == YRTrickName.INVERT_AIR_BODYBOARD)
		{
			PlayAnim(YRRiderAnimation.BODYBOARD_INVERT_AIR_LANDING);
		}
		else if(trick == YRTrickName.ARS_BODYBOARD)
		{
			PlayAnim(YRRiderAnimation.BODYBOARD_ARS_LANDING);
		}
		
	}
	
	// ####################################################
	// ## INITIALISATION
	// ####################################################
	
	protected override void FillAnimationMapping() {
		//base animations
		animationMap.Add(YRRiderAnimation.PADDLING,"rame");             //0
		// Clip names are stored without a side prefix, while FillParameters reads the same clips
		// as "left_" plus the name, the prefix SideAnimation returns for a left-going rider. The
		// trailing numbers count the entries from 0 to 51.
		animationMap.Add(YRRiderAnimation.PRE_TAKE_OFF,"pre_take_off"); //1
		animationMap.Add(YRRiderAnimation.TAKE_OFF,"take_off"); //2
		animationMap.Add(YRRiderAnimation.TAKE_OFF_BOTTOM_IN,"take_off_bottom_in"); //3
		animationMap.Add(YRRiderAnimation.TAKE_OFF_BOTTOM_OUT,"take_off_bottom_out"); //4
		animationMap.Add(YRRiderAnimation.LATE_TAKE_OFF_IN,"late_take_off_in"); //5
		animationMap.Add(YRRiderAnimation.LATE_TAKE_OFF_OUT,"late_take_off_out"); //6
		animationMap.Add(YRRiderAnimation.GLISSE,"pose_normal"); //7
		animationMap.Add(YRRiderAnimation.GLISSE_UP,"pose_normal_up"); //8
		animationMap.Add(YRRiderAnimation.GLISSE_DOWN,"pose_normal_down"); //9
		animationMap.Add(YRRiderAnimation.ACCEL,"pose_acceleration"); //10
		animationMap.Add(YRRiderAnimation.ACCEL_UP,"pose_accel_up"); //11
		animationMap.Add(YRRiderAnimation.ACCEL_DOWN,"pose_accel_down"); //12
		animationMap.Add(YRRiderAnimation.BRAKE,"pose_stall"); //13
		animationMap.Add(YRRiderAnimation.BRAKE_UP,"pose_stall_up"); //14
		animationMap.Add(YRRiderAnimation.BRAKE_DOWN,"pose_stall_down"); //15
		animationMap.Add(YRRiderAnimation.BODYBOARD_TUBE,"pose_tube"); //16
		animationMap.Add(YRRiderAnimation.AIR_LOUTRE,"air_loutre"); //17
		
		//cutback & end
		animationMap.Add(YRRiderAnimation.CUTBACK_START,"pose_cutback_2"); //18
		animationMap.Add(YRRiderAnimation.CUTBACK_VERTICAL,"pose_cutback_3"); //19
		animationMap.Add(YRRiderAnimation.CUTBACK_BACK,"pose_cutback_4"); //20
		animationMap.Add(YRRiderAnimation.CUTBACK_SHORT_END,"cutback_short_end"); //21
		animationMap.Add(YRRiderAnimation.CUTBACK_FULL_END,"cutback_full_end"); //22
		animationMap.Add(YRRiderAnimation.CUTBACK_REVERSE_END,"cutback_reverse_end"); //23
		
		//bodyboard tricks
		animationMap.Add(YRRiderAnimation.BODYBOARD_FORWARD_SPIN,"forward_spin"); //24
		animationMap.Add(YRRiderAnimation.BODYBOARD_REVERSE_SPIN,"reverse_spin"); //25
		animationMap.Add(YRRiderAnimation.BODYBOARD_ROLLO,"rollo"); //26
		animationMap.Add(YRRiderAnimation.BODYBOARD_INVERT_AIR,"invert_air"); //27
		animationMap.Add(YRRiderAnimation.BODYBOARD_FORWARD_AIR,"air_forward"); //28
		animationMap.Add(YRRiderAnimation.BODYBOARD_REVERSE_AIR,"air_reverse"); //29
		animationMap.Add(YRRiderAnimation.BODYBOARD_ARS,"ars"); //30
		animationMap.Add(YRRiderAnimation.BODYBOARD_BACKFLIP,"backflip"); //31
		
		//reception tricks
		animationMap.Add(YRRiderAnimation.BODYBOARD_ROLLO_LANDING,"rollo_landing"); //32
		animationMap.Add(YRRiderAnimation.BODYBOARD_INVERT_AIR_LANDING,"invert_air_landing"); //33
		animationMap.Add(YRRiderAnimation.BODYBOARD_FORWARD_AIR_LANDING,"air_forward_landing"); //34
		animationMap.Add(YRRiderAnimation.BODYBOARD_REVERSE_AIR_LANDING,"air_reverse_landing"); //35
		animationMap.Add(YRRiderAnimation.BODYBOARD_ARS_LANDING,"ars_landing"); //36
		animationMap.Add(YRRiderAnimation.BODYBOARD_BACKFLIP_LANDING,"backflip_landing"); //37
		
		// DEFAULT_LANDING is the clip LaunchReception plays for NONE.
		animationMap.Add(YRRiderAnimation.DEFAULT_LANDING,"landing"); //38
		
		//crashes
		animationMap.Add(YRRiderAnimation.DEFAULT_CRASH,"default_crash"); //39
		// The paddling crash reuses the default crash clip name, so both keys play the same clip.
		animationMap.Add(YRRiderAnimation.PADDLING_CRASH,"default_crash"); //40
		animationMap.Add(YRRiderAnimation.TUBE_CRASH,"tube_crash"); //41
		animationMap.Add(YRRiderAnimation.LATE_TAKE_OFF_IN_CRASH,"late_take_off_crash"); //42
		animationMap.Add(YRRiderAnimation.AIR_LOUTRE_CRASH,"air_loutre_crash"); //43
		animationMap.Add(YRRiderAnimation.BODYBOARD_FORWARD_SPIN_CRASH,"forward_spin_crash"); //44
		animationMap.Add(YRRiderAnimation.BODYBOARD_REVERSE_SPIN_CRASH,"reverse_spin_crash"); //45
		animationMap.Add(YRRiderAnimation.BODYBOARD_ROLLO_CRASH,"rollo_crash"); //46
		animationMap.Add(YRRiderAnimation.BODYBOARD_INVERT_AIR_CRASH,"invert_air_crash"); //47
		animationMap.Add(YRRiderAnimation.BODYBOARD_FORWARD_AIR_CRASH,"air_forward_crash"); //48
		animationMap.Add(YRRiderAnimation.BODYBOARD_REVERSE_AIR_CRASH,"air_reverse_crash"); //49
		animationMap.Add(YRRiderAnimation.BODYBOARD_ARS_CRASH,"ars_crash"); //50
		animationMap.Add(YRRiderAnimation.BODYBOARD_BACKFLIP_CRASH,"backflip_crash"); //51
		
	}
	
	protected override void FillParameters() {
		// Lengths are read from the left-side clips only. Unity's GetClip returns null for a name
		// it does not find, so a renamed clip fails here with a null reference.
		preTakeOffLength = riderAnim.GetClip("left_pre_take_off").length;
		landLength = riderAnim.GetClip("left_landing").length;
		crashLength = riderAnim.GetClip("left_default_crash").length;
		
		// Crash types map to animation keys, which animationMap then turns into clip names, e.g.
		// YRCrashType.ROLLO gives BODYBOARD_ROLLO_CRASH, which gives "rollo_crash"; the AIR_LOUTRE
		// and trick crash types each get their own crash key.
		crashAnimationMapping.Add(YRCrashType.DEFAULT_CRASH,YRRiderAnimation.DEFAULT_CRASH);
		crashAnimationMapping.Add(YRCrashType.PADDLING_CRASH,YRRiderAnimation.PADDLING_CRASH);
		crashAnimationMapping.Add(YRCrashType.TUBE_CRASH,YRRiderAnimation.TUBE_CRASH);
		crashAnimationMapping.Add(YRCrashType.LATE_TAKE_OFF_IN_CRASH,YRRiderAnimation.LATE_TAKE_OFF_IN_CRASH);
		crashAnimationMapping.Add(YRCrashType.AIR_LOUTRE,YRRiderAnimation.AIR_LOUTRE_CRASH);
		crashAnimationMapping.Add(YRCrashType.FORWARD_SPIN,YRRiderAnimation.BODYBOARD_FORWARD_SPIN_CRASH);
		crashAnimationMapping.Add(YRCrashType.REVERSE_SPIN,YRRiderAnimation.BODYBOARD_REVERSE_SPIN_CRASH);
		crashAnimationMapping.Add(YRCrashType.ROLLO,YRRiderAnimation.BODYBOARD_ROLLO_CRASH);
		crashAnimationMapping.Add(YRCrashType.INVERT_AIR,YRRiderAnimation.BODYBOARD_INVERT_AIR_CRASH);
		crashAnimationMapping.Add(YRCrashType.AIR_FORWARD,YRRiderAnimation.BODYBOARD_FORWARD_AIR_CRASH);
		crashAnimationMapping.Add(YRCrashType.AIR_REVERSE,YRRiderAnimation.BODYBOARD_REVERSE_AIR_CRASH);
		crashAnimationMapping.Add(YRCrashType.ARS,YRRiderAnimation.BODYBOARD_ARS_CRASH);
		crashAnimationMapping.Add(YRCrashType.BACKFLIP,YRRiderAnimation.BODYBOARD_BACKFLIP_CRASH);
	}
	
	protected override string SideAnimation() {
		// The returned prefix matches the "left_" names read in FillParameters.
		return isGoingLeft ? "left_" : "right_";
	}
	
	
	//-----  UTILS  -----
	private void ReleaseTrick() {
		// Reached only through the by-name Invoke calls in the Launch methods.
		isInTrick = false;
	}
}
