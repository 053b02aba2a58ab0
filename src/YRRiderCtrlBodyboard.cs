/*
 * Bodyboard rider controller. It prepares the bodyboard zone data, the rider display and the spray
 * emitter, and fills two tuning dictionaries. __params holds single values, partly read from the
 * global glisse config. __skillsParams holds pairs suffixed _0 and _100, partly from the take-off
 * and glisse configs. Normal and bottom take-offs start a pre-take-off animation and finish the
 * take-off at once. A late take-off builds a jump and hands the predicted extra airtime to the
 * animation. The landing animation's callback depends on whether the take-off was late and whether
 * a trick is in progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRRiderCtrlBodyboard : YRRiderCtrl
{
	/// <summary>
	/// No initializer, so this is 0 unless assigned elsewhere. All three speeds are static and
	/// shared by every instance, and are read only when createGerbesManager runs.
	/// </summary>
	public static float GERBES_SPEED_X;
	public static float GERBES_SPEED_Y = 1.5f;
	public static float GERBES_SPEED_Z = 4f;

	/// <summary>
	/// Cached in the constructor. initParams fetches them again if they are still null, for example
	/// when it runs before the constructor body has assigned them.
	/// </summary>
	TakeOffGlobalConfigs takeOffConfig;
	GlisseGlobalConfigs glisseConfig;
	
	/************************ CONSTRUCTORS ********************************/
	public YRRiderCtrlBodyboard(YRCameraCtrl _cameraCtrl) : base(_cameraCtrl)
	{
		// Sets up the bodyboard zone data before the config references are read.
		YRZonesData.InitZonesBodyboard();

		takeOffConfig = GlobalConfigs.Instance.takeOffConfigs;
		glisseConfig = GlobalConfigs.Instance.glisseConfigs;
	}

	public override void createRiderDisplay()
	{
		__riderDisplay = new YRRiderDisplayBodyboard();
	}

	public override void createGerbesManager()
	{
		// GameObject.Find returns null when no object is named "GerbesEmitter", and that result
		// goes straight to the manager. The speed fields are floats, so their values at this
		// moment are passed.
		__gerbesManager = new YRGerbesManager(GameObject.Find("GerbesEmitter"), 15, 2f, GERBES_SPEED_X, GERBES_SPEED_Y, GERBES_SPEED_Z);
	}
	
	public override void initParams()
	{
		if (takeOffConfig == null) takeOffConfig = GlobalConfigs.Instance.takeOffConfigs;
		if (glisseConfig == null) glisseConfig = GlobalConfigs.Instance.glisseConfigs;

		// Each call builds a fresh dictionary. Dictionary.Add throws on a duplicate key, so every
		// key below must appear once.
		__params = new Dictionary<string, float>();
		__params.Add("speed_loss_at_take_off", 0);
		__params.Add("speed_loss_going_up", glisseConfig.speedLossGoingUp);
		__params.Add("speed_gain_going_down", 3);
		__params.Add("speed_loss_braking", glisseConfig.speedLossBraking);
		__params.Add("speedup_limit", 0.6f);
		__params.Add("speed_max", glisseConfig.speedMax);
		// speed_low_limit and speed_limit are derived from speed_max and speedup_limit, which must
		// be added above them. With a config speedMax of 10, speed_limit is 0.6 × 10 = 6.
		__params.Add("speed_low_limit", getParam("speed_max") * glisseConfig.speedLowLimitFactor);
		__params.Add("speed_limit", getParam("speedup_limit") * getParam("speed_max"));
		__params.Add("speed_gain_speedup", 20);
		__params.Add("force_up_min", 0.1f);
		__params.Add("force_up_max", 0.5f);
		__params.Add("rotation_speed", 150);
		__params.Add("rotation_speed_cut_back_min", 170);
		__params.Add("rotation_speed_cut_back_max", 230);
		__params.Add("friction", 0.5f);
		__params.Add("rider_angle_max_up", 45);
		__params.Add("rider_angle_max_down", 45);
		__params.Add("rider_angle_take_off", 45);
		__params.Add("traveling_time", 1f);

		
		// The plain value 60 equals the _100 end of the equilibre_perte_ralenti pair in
		// initSkillsParams.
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
		// Integer literals such as 300 convert implicitly to float. The first entries come from
		// the take-off and glisse configs, the rest are fixed here.
		__skillsParams = new Dictionary<string, float>();
			
		__skillsParams.Add("speed_loss_at_take_off_0", takeOffConfig.speedLossAtTakeOff0);
		__skillsParams.Add("speed_loss_at_take_off_100", takeOffConfig.speedLossAtTakeOff100);
		
		__skillsParams.Add("speedup_limit_0", glisseConfig.speedUpLimit0);
		__skillsParams.Add("speedup_limit_100", glisseConfig.speedUpLimit100);
		__skillsParams.Add("speed_gain_speedup_0", glisseConfig.speedGainSpeedUp0);
		__skillsParams.Add("speed_gain_speedup_100", glisseConfig.speedGainSpeedUp100);
		__skillsParams.Add("speed_gain_going_down_0", glisseConfig.speedGainGoingDown0);
		__skillsParams.Add("speed_gain_going_down_100", glisseConfig.speedGainGoingDown100);
		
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
		// Both ends of this pair are 0.
		__skillsParams.Add("perso_cutback_gain_vitesse_100", 0);
		
		__skillsParams.Add("balance_loss_down_0", 70);
		__skillsParams.Add("balance_loss_down_100", 50);
	}
	
	
	/// <summary>
	/// Resets the take-off length and raises __isPreTakeOff. The animation later clears it through
	/// the ReleasePreTakeOff callback. EndTakeOff runs right away, so __isTakeOff is set and toWave
	/// is called without waiting for the animation.
	/// </summary>
	public override void takeOff()
	{
		__takeOffLength = 0;
		__isPreTakeOff = true;
		
		__riderDisplay.animCtrl.StartPreTakeOff(ReleasePreTakeOff);
		
		EndTakeOff();
	}
	
	public override void takeOffBottom()
	{
		__takeOffLength = 0;
		__isPreTakeOff = true;

		// Same sequence as takeOff, but with the bottom pre-take-off animation. EndTakeOffBottom
		// also sets __isBottomTakeOff.
		__riderDisplay.animCtrl.StartPreBottomTakeOff(ReleasePreTakeOff);

		EndTakeOffBottom();
	}
	
	/// <summary>
	/// Builds the jump from the current state. The length is projection_z_power × hollow × 0.2 ×
	/// 0.1, so 4 × 2 × 0.2 × 0.1 = 0.16 for a hollow of 2. The speed is speed × speed_loss_jumping,
	/// and the height is fixed at 1.
	/// </summary>
	public override void LateTakeOff()
	{
		__takeOffLength = 0;
		
		Vector3 pos = __riderDisplay.getPosition();
		Vector3 rot = __riderDisplay.getRealRotations();
		
		float height = 1f;
		float length = getParam("projection_z_power") * getHollow() * 0.2f;
		float speedAppro = speed * getParam("speed_loss_jumping");
		// The heading is measured from its centre: 270 when going left, 90 when going right. It is
		// scaled by rider_angle_max_up and then by 26. Going left at rotationY 300 gives (30 / 45)
		// × 26 ≈ 17.3.
		float angle = rotationY;
		if(isGoingLeft)
			angle = ((angle - 270f) / getParam("rider_angle_max_up")) * 26f;
		else
			angle = ((angle - 90f) / getParam("rider_angle_max_up")) * 26f;
		
		length *= 0.1f;
		__currentAir = new YRAir(pos.x, pos.y, pos.z, speedAppro, height, length, angle, rotationY, rotationZ, rot, __riderDisplay.getQuaternion(), new Vector3(x, y, z));
		
		float investit = 0f;
		// Landing is predicted with an investit of 0. The gap between the predicted duration and
		// the jump's dt is the extra time given to the late take-off animation.
		__currentAir.predictLanding(__waveCtrl, isGoingLeft, investit);
		
		float extra_time = __currentAir.predictedDt - __currentAir.dt;
		
		// This method does not set __isLateTakeOff. EndLateTakeOff does, and launchRecepAnim
		// checks that flag.
		this.currentState = YRRiderState.IN_AIR;
		
		__riderDisplay.animCtrl.LaunchLateTakeOff(extra_time);
	}

	/// <summary>
	/// Passed as the completion callback of both pre-take-off animations.
	/// </summary>
	public void ReleasePreTakeOff() {
		__isPreTakeOff = false;
	}

	public void EndTakeOff()
	{
		__isTakeOff = true;
		toWave();
	}

	public void EndTakeOffBottom()
	{
		__isTakeOff = true;
		__isBottomTakeOff = true;
		toWave();
	}
	
	public void EndLateTakeOff()
	{
		__isTakeOff = true;
		__isLateTakeOff = true;
		toWave();
	}
	
	/// <summary>
	/// A late take-off lands with EndTakeOffAndReleaseLock. Without a current trick the plain
	/// landing is used, otherwise the trick's id selects the landing. Both of the last two release
	/// the keys lock.
	/// </summary>
	public override void launchRecepAnim()
	{
		if(__isLateTakeOff)
		{
			__riderDisplay.animCtrl.Land(EndTakeOffAndReleaseLock);
		}
		else if(__currentTrick == null)
		{
			__riderDisplay.animCtrl.Land(ReleaseKeysLock);
		}
		else
		{
			__riderDisplay.animCtrl.Land(__currentTrick.GetIdTrick(), ReleaseKeysLock);
		}
		
		// The reception length is set to 0.2 every time, whichever branch ran.
		__recepLength = 0.2f;
	}
	
	/// <summary>
	/// Prefixes the name with the current direction, so "glisse_idle" becomes "left_glisse_idle"
	/// when going left.
	/// </summary>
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
	
	/// <summary>
	/// Returns "left_accel" or "right_accel".
	/// </summary>
	public override string getCutbackEndName()
	{
		string name = "accel";
		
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
	
	/// <summary>
	/// The test is negated here, so the right name comes first. The results are still
	/// "left_cutback" when going left and "right_cutback" otherwise.
	/// </summary>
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
}
