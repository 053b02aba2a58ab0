/*
 * Rider controller that uses fixed numbers instead of the global configs. It keeps the bodyboard
 * zones, display and spray emitter. Bottom take-off and landing pose the rider directly, blending
 * an idle pose toward an up or down pose according to the heading. Its update reacts only to
 * arrow-key presses that change direction.
 */
using UnityEngine;
using System.Collections.Generic;

/****
 * Ce contrôleur ne doit pas être utilisé. (Sauf pour tester l'animation de glisse sur interface de debug d'anims).
 */
public class YRRiderCtrlFAKE : YRRiderCtrl
{
	/// <summary>
	/// No initializer, so this is 0 unless assigned elsewhere. These statics are separate from the
	/// identically named ones on the bodyboard controller.
	/// </summary>
	public static float GERBES_SPEED_X;
	public static float GERBES_SPEED_Y = 1.5f;
	public static float GERBES_SPEED_Z = 4f;
	
	/************************ CONSTRUCTORS ********************************/
	public YRRiderCtrlFAKE(YRCameraCtrl _cameraCtrl) : base(_cameraCtrl)
	{
		YRZonesData.InitZonesBodyboard();
	}

	public override void createRiderDisplay()
	{
		__riderDisplay = new YRRiderDisplayBodyboard();
	}

	public override void createGerbesManager()
	{
		__gerbesManager = new YRGerbesManager(GameObject.Find("GerbesEmitter"), 15, 2f, GERBES_SPEED_X, GERBES_SPEED_Y, GERBES_SPEED_Z);
	}
	
	public override void initParams()
	{
		// All values are literals. With speed_max 8, speed_low_limit is 8 × 0.2 = 1.6 and
		// speed_limit is 0.6 × 8 = 4.8, so both must come after the entries they read.
		__params = new Dictionary<string, float>();
		__params.Add("speed_loss_at_take_off", 0);
		__params.Add("speed_loss_going_up", 0.05f);
		__params.Add("speed_loss_braking", 15);
		__params.Add("speedup_limit", 0.6f);
		__params.Add("speed_max", 8);
		__params.Add("speed_low_limit", getParam("speed_max") * 0.2f);
		__params.Add("speed_limit", getParam("speedup_limit") * getParam("speed_max"));
		__params.Add("speed_gain_speedup", 20);
		__params.Add("force_up_min", 0.1f);
		__params.Add("force_up_max", 0.5f);
		__params.Add("rotation_speed", 150);
		// The cutback rotation speeds are 190 to 270 here, higher than the bodyboard controller's
		// 170 to 230.
		__params.Add("rotation_speed_cut_back_min", 190);
		__params.Add("rotation_speed_cut_back_max", 270);
		__params.Add("friction", 0.5f);
		__params.Add("rider_angle_max_up", 45);
		__params.Add("rider_angle_max_down", 45);
		__params.Add("rider_angle_take_off", 45);
		__params.Add("traveling_time", 1f);

		
		__params.Add("equilibre_perte_ralenti", 60);
		
		__params.Add("perso_matos_poids_trick_easy", 0.5f);
		__params.Add("equilibre_perte_trick", 0.8f);
		
		__params.Add("coef_gain_equilibre", 20f);
		
		__params.Add("interpo_to_brake", 0.2f);
		__params.Add("interpo_to_accel", 0.2f);
		__params.Add("interpo_to_tube", 0.15f);
		__params.Add("interpo_to_glisse_from_accel", 0.2f);
		__params.Add("interpo_to_glisse_from_brake", 0.2f);
		__params.Add("interpo_from_tube", 0.2f);
		
		__params.Add("handling_trick_air_perte", 25f);
		__params.Add("speed_gain_going_down", 3f);

		__params.Add("interpo_to_front_turn_from_glisse", 0.2f);
		__params.Add("interpo_to_back_turn_from_glisse", 0.2f);
		__params.Add("interpo_to_speed_from_front_turn", 0.2f);
		__params.Add("interpo_to_brake_from_front_turn", 0.2f);
		__params.Add("interpo_to_glisse_from_front_turn", 0.2f);
		__params.Add("interpo_to_speed_from_back_turn", 0.2f);
		__params.Add("interpo_to_brake_from_back_turn", 0.2f);
		__params.Add("interpo_to_glisse_from_back_turn", 0.2f);

		__params.Add("projection_z_power", 4f);
		__params.Add("max_delta_height_air_trick", 1f);
		__params.Add("pose_blocage", 10);
		
		__params.Add("coef_profondeur_perte_equilibre_tube", 5.5f);
		__params.Add("tube_perte_equilibre", 150);
		
		__params.Add("speed_loss_jumping", 0.9f);
		
		__params.Add("cutback_perte_vitesse", 7);
		
		__params.Add("floater_time_max_0", 0.4f);
		__params.Add("floater_time_max_100", 0.8f);
		__params.Add("floater_speed_loss_0", 4);
		__params.Add("floater_speed_loss_100", 2);
		__params.Add("floater_pose_min_0", 2.5f);
		__params.Add("floater_pose_min_100", 2f);
		__params.Add("floater_delta_y_max", 0.7f);
	}
	
	public override void initSkillsParams()
	{
		// Same keys as the bodyboard controller, but the take-off and glisse pairs are literals
		// instead of config fields.
		__skillsParams = new Dictionary<string, float>();
			
		__skillsParams.Add("speed_loss_at_take_off_0", 0.825f);
		__skillsParams.Add("speed_loss_at_take_off_100", 0.7f);
		
		__skillsParams.Add("speedup_limit_0", 0.5f);
		__skillsParams.Add("speedup_limit_100", 0.7f);
		__skillsParams.Add("speed_gain_speedup_0", 30f);
		__skillsParams.Add("speed_gain_speedup_100", 15f);
		__skillsParams.Add("speed_gain_going_down_0", 1f);
		__skillsParams.Add("speed_gain_going_down_100", 3f);
		
		__skillsParams.Add("rotation_speed_0", 110f);
		__skillsParams.Add("rotation_speed_100", 150f);
		
		__skillsParams.Add("equilibre_perte_ralenti_0", 90f);
		__skillsParams.Add("equilibre_perte_ralenti_100", 60f);
		
		__skillsParams.Add("equilibre_perte_trick_0", 0.6f);
		__skillsParams.Add("equilibre_perte_trick_100", 0.8f);
		
		
		__skillsParams.Add("handling_trick_air_perte_0", 10f);
		__skillsParams.Add("handling_trick_air_perte_100", 5f);
		__skillsParams.Add("handling_trick_wave_perte_0", 20f);
		__skillsParams.Add("handling_trick_wave_perte_100", 10f);
		
		__skillsParams.Add("speed_loss_jumping_0", 0.5f);
		__skillsParams.Add("speed_loss_jumping_100", 0.8f);
		
		__skillsParams.Add("coef_profondeur_perte_equilibre_tube_0", 4.5f);
		__skillsParams.Add("coef_profondeur_perte_equilibre_tube_100", 6.5f);
		__skillsParams.Add("tube_perte_equilibre_0", 300);
		__skillsParams.Add("tube_perte_equilibre_100", 150);
		
		__skillsParams.Add("vitesse_perte_trick_0", 1f);
		__skillsParams.Add("vitesse_perte_trick_100", 0.6f);
		
		__skillsParams.Add("perso_cutback_gain_vitesse_0", 0f);
		__skillsParams.Add("perso_cutback_gain_vitesse_100", 0);
		
		__skillsParams.Add("balance_loss_down_0", 70);
		__skillsParams.Add("balance_loss_down_100", 50);
	}
	
	/// <summary>
	/// Poses the rider at once instead of starting an animation, then calls toWave. Unlike the
	/// bodyboard controller, it sets no take-off flags.
	/// </summary>
	public override void takeOffBottom()
	{
		__takeOffLength = 0;
		
		string _name = "glisse";
		
		if(isGoingLeft)
		{
			// Going left, headings above 270 blend toward _down. At 292.5 the weight is 22.5 / 45
			// = 0.5. Headings at or below 270 are divided by a negated max, so 247.5 gives -22.5 /
			// -45 = 0.5 toward _up.
			if(rotationY - 270 > 0)
			{
				float s = (rotationY-270)/getParam("rider_angle_max_down");
				__riderDisplay.goToCalculatedPose(getName(_name+"_idle"), getName(_name+"_down"), s);
			}
			else
			{
				float s = (rotationY-270)/-getParam("rider_angle_max_up");
				__riderDisplay.goToCalculatedPose(getName(_name+"_idle"), getName(_name+"_up"), s);
			}
		}
		else
		{
			// Going right the sides swap: above 90 blends toward _up and at or below 90 toward
			// _down. The negated divisor again keeps the weight positive.
			if(rotationY-90 > 0)
			{
				float s = (rotationY-90)/getParam("rider_angle_max_up");
				__riderDisplay.goToCalculatedPose(getName(_name+"_idle"), getName(_name+"_up"), s);
			}
			else
			{
				float s = (rotationY-90)/-getParam("rider_angle_max_down");
				__riderDisplay.goToCalculatedPose(getName(_name+"_idle"), getName(_name+"_down"), s);
			}
		}
		
		toWave();
	}
	
	public override void launchRecepAnim()
	{
		// Starts from "glisse" and switches to "accel" when speeding up. "brake" is checked last,
		// so it wins when both flags are set.
		string _name = "glisse";
		if(__isSpeedingUp) _name = "accel";
		if(__isSlowingDown) _name = "brake";
		
		if(isGoingLeft)
		{
			if(rotationY - 270 > 0)
			{
				float s = (rotationY-270)/getParam("rider_angle_max_down");
				// Interpolates from the recep_ok pose to the blended pose over 0.25 and then calls
				// ReleaseKeysLock. The weight s follows the same heading rules as takeOffBottom.
				__riderDisplay.interpoToCalculatedPoseFrom(getName("recep_ok"), getName(_name+"_idle"), getName(_name+"_down"), s, 0.25f, ReleaseKeysLock);
			}
			else
			{
				float s = (rotationY-270)/-getParam("rider_angle_max_up");
				__riderDisplay.interpoToCalculatedPoseFrom(getName("recep_ok"), getName(_name+"_idle"), getName(_name+"_up"), s, 0.25f, ReleaseKeysLock);
			}
		}
		else
		{
			if(rotationY-90 > 0)
			{
				float s = (rotationY-90)/getParam("rider_angle_max_up");
				__riderDisplay.interpoToCalculatedPoseFrom(getName("recep_ok"), getName(_name+"_idle"), getName(_name+"_up"), s, 0.25f, ReleaseKeysLock);
			}
			else
			{
				float s = (rotationY-90)/-getParam("rider_angle_max_down");
				__riderDisplay.interpoToCalculatedPoseFrom(getName("recep_ok"), getName(_name+"_idle"), getName(_name+"_down"), s, 0.25f, ReleaseKeysLock);
			}
		}
		
		// Set after starting the interpolation, to 0.2, shorter than its 0.25 duration.
		__recepLength = 0.2f;
	}
	
	public override string getName(string _name)
	{
		string str;
		
		if(isGoingLeft)
		{
			str = "left_"+_name;
		}
		else
		{
			str = "right_"+_name;
		}
		
		return str;
	}
	
	public override string getCutbackEndName()
	{
		// Returns the full pose name "left_accel_idle" or "right_accel_idle", not just the
		// animation base "accel".
		string name = "accel_idle";
		
		if(isGoingLeft)
		{
			name = "left_"+name;
		}
		else
		{
			name = "right_"+name;
		}
		
		return name;
	}
	
	public override string getCutbackName()
	{
		string tname;
		
		if(!isGoingLeft)
		{
			tname = "right_cutback";
		}
		else
		{
			tname = "left_cutback";
		}
		return tname;
	}
	
	/// <summary>
	/// GetKeyDown is true only on the frame a key is pressed, so holding an arrow switches
	/// direction once. The method does nothing else and returns true on every call.
	/// </summary>
	public override bool update(float _dt)
	{
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			goLeft(true);
			Debug.Log("GO LEFT !");
		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			goRight(true);
			Debug.Log("GO RIGHT !");
		}
		
		return true;
	}
}
