/*
 * A keyboard-driven Unity test harness that builds one YRMission with a fixed set of challenges in
 * Start and then feeds it simulated play from held keys each frame. W reports wave time. B
 * measures a barrel and its score. A, Z and E each time a trick by counting down from 100 while
 * the key is held and reporting the result when it is released. The mission must exist before
 * Update runs, which Unity ensures by calling Start first.
 */
using UnityEngine;

public class MissionTests : MonoBehaviour
{
	private YRMission	mission;
	
	private float		scoreBarrel;
	/// <summary>
	/// Each timing restarts at 100 on key press and loses about 100 per second held, rounded to a
	/// whole number each frame.
	/// </summary>
	private float		ArsTrickTiming;
	private float		ElRolloTrickTiming;
	private	float		BackflipTrickTiming;
	
	
	void	Start()
	{
		// Every challenge starts at value 0; the second number is its goal.
		this.mission = new YRMission();
		
		this.mission.AddWaveLengthChallenge(0.0f, 3.0f);
		this.mission.AddBarrelNumberChallenge(0.0f, 3.0f);
		this.mission.AddBarrelLengthChallenge(0.0f, 5.0f);
		this.mission.AddBarrelScoreChallenge(0.0f, 200.0f);
		this.mission.AddTrickNumberChallenge(0.0f, 2.0f, YRTrickName.BACKFLIP_BODYBOARD);
		this.mission.AddTrickTimingChallenge(0.0f, 50.0f, YRTrickName.EL_ROLLO_BODYBOARD);
		this.mission.AddTrickTimingChallenge(0.0f, 70.0f, YRTrickName.EL_ROLLO_BODYBOARD);
	}
	
	void	Update()
	{
		// The wave time grows only on frames while W is held.
		if (Input.GetKey(KeyCode.W))
		{
			this.mission.UpdateWaveTime(Time.deltaTime);
		}
		
		// Only one branch runs per frame. On the press frame GetKey is also true, but else-if
		// skips it, so the reset is not followed by an update in that frame.
		if (Input.GetKeyDown(KeyCode.B))
		{
			this.scoreBarrel = 0.0f;
		}
		else if (Input.GetKey(KeyCode.B))
		{
			this.mission.UpdateBarrelLength(Time.deltaTime);
			// The score gains 10 per held second, so the goal of 200 needs about 20 seconds of
			// holding B.
			this.scoreBarrel += Time.deltaTime * 10;
			this.mission.SetBarrelScore(this.scoreBarrel);
		}
		else if (Input.GetKeyUp(KeyCode.B))
		{
			this.mission.AddBarrel();
		}

		if (Input.GetKeyDown(KeyCode.A))
		{
			this.ArsTrickTiming = 100;
		}
		else if (Input.GetKey(KeyCode.A))
		{
			// At 60 fps deltaTime is about 0.0167, so 100 becomes 98.33 and rounds to 98. Rounding
			// every frame can drift from the exact elapsed time.
			this.ArsTrickTiming = Mathf.RoundToInt(this.ArsTrickTiming - Time.deltaTime * 100);
		}
		else if (Input.GetKeyUp(KeyCode.A))
		{
			this.mission.AddCompleteTrick(YRTrickName.ARS_BODYBOARD, this.ArsTrickTiming, false);
		}
		
		if (Input.GetKeyDown(KeyCode.Z))
		{
			this.BackflipTrickTiming = 100;
		}
		else if (Input.GetKey(KeyCode.Z))
		{
			this.BackflipTrickTiming = Mathf.RoundToInt(this.BackflipTrickTiming - Time.deltaTime * 100);
		}
		else if (Input.GetKeyUp(KeyCode.Z))
		{
			this.mission.AddCompleteTrick(YRTrickName.BACKFLIP_BODYBOARD, this.BackflipTrickTiming, false);
		}
		
		if (Input.GetKeyDown(KeyCode.E))
		{
			this.ElRolloTrickTiming = 100;
		}
		else if (Input.GetKey(KeyCode.E))
		{
			this.ElRolloTrickTiming = Mathf.RoundToInt(this.ElRolloTrickTiming - Time.deltaTime * 100);
			Debug.Log("ElRolloTrickTiming : " + this.ElRolloTrickTiming);
		}
		else if (Input.GetKeyUp(KeyCode.E))
		{
			// E reports through AddTrick and SetTrickTiming, while A and Z use a single
			// AddCompleteTrick call.
			this.mission.AddTrick(YRTrickName.EL_ROLLO_BODYBOARD);
			this.mission.SetTrickTiming(YRTrickName.EL_ROLLO_BODYBOARD, this.ElRolloTrickTiming);
		}
	}
}
