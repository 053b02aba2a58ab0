using UnityEngine;
using System;

/// <summary>
/// Surf twin of BodyboarderAnimController. The surf rider plays its trick clips through the rider
/// display, so a trick here only marks isInTrick for its duration; every landing plays recep_ok and
/// every crash falls back to DEFAULT_CRASH (chute_glisse). Clip names get the side prefix
/// YRRiderCtrlSurf.getName gives a regular rider, the stance it starts with, e.g. "R_FS_rame".
/// </summary>
public class SurferAnimController: RiderAnimController  {

	// ####################################################
	// ## Tricks
	// ####################################################

	public override void LaunchAirLoutre(float time) {
		isInTrick = true;
		Invoke("ReleaseTrick",time);
	}

	public override void LaunchLateTakeOff(float time) {
		Debug.Log("Launch Late Take Off, duration : " + time);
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
		if(trick == YRTrickName.NONE)
		{
			return;
		}

		isInTrick = true;
		Invoke("ReleaseTrick",time);
	}

	public override void LaunchReception(YRTrickName trick) {
		if(AppParams.Instance.logAnims)
		{
			Debug.Log("Launch Anim Recep " + Enum.GetName(typeof(YRTrickName),trick) );
		}
		PlayAnim(YRRiderAnimation.DEFAULT_LANDING);
	}

	// ####################################################
	// ## INITIALISATION
	// ####################################################

	// The clips YRRiderDisplaySurf maps, plus the take_off clip YRRiderCtrlSurf plays.
	protected override void FillAnimationMapping() {
		animationMap.Add(YRRiderAnimation.PADDLING,"rame");
		animationMap.Add(YRRiderAnimation.TAKE_OFF,"take_off");
		animationMap.Add(YRRiderAnimation.TAKE_OFF_BOTTOM_IN,"new_take_off");
		animationMap.Add(YRRiderAnimation.TAKE_OFF_BOTTOM_OUT,"new_take_off");
		animationMap.Add(YRRiderAnimation.LATE_TAKE_OFF_IN,"new_take_off");
		animationMap.Add(YRRiderAnimation.LATE_TAKE_OFF_OUT,"new_take_off");
		animationMap.Add(YRRiderAnimation.GLISSE,"pose_normal");
		animationMap.Add(YRRiderAnimation.GLISSE_UP,"pose_normal_up");
		animationMap.Add(YRRiderAnimation.GLISSE_DOWN,"pose_normal_down");
		animationMap.Add(YRRiderAnimation.ACCEL,"pose_acceleration");
		animationMap.Add(YRRiderAnimation.ACCEL_UP,"pose_accel_up");
		animationMap.Add(YRRiderAnimation.ACCEL_DOWN,"pose_accel_down");
		animationMap.Add(YRRiderAnimation.BRAKE,"pose_stall");
		animationMap.Add(YRRiderAnimation.BRAKE_UP,"pose_stall_up");
		animationMap.Add(YRRiderAnimation.BRAKE_DOWN,"pose_stall_down");
		animationMap.Add(YRRiderAnimation.CUTBACK_START,"pose_normal_down");
		animationMap.Add(YRRiderAnimation.DEFAULT_LANDING,"recep_ok");
		animationMap.Add(YRRiderAnimation.DEFAULT_CRASH,"chute_glisse");
	}

	protected override void FillParameters() {
		landLength = riderAnim.GetClip(SideAnimation() + "recep_ok").length;
		crashLength = riderAnim.GetClip(SideAnimation() + "chute_glisse").length;
	}

	// Regular going left is backside.
	protected override string SideAnimation() {
		return isGoingLeft ? "R_BS_" : "R_FS_";
	}


	//-----  UTILS  -----
	private void ReleaseTrick() {
		isInTrick = false;
	}
}
