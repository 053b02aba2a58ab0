/*
 * Sets up a launcher for surf mode. Awake raises the shared surf flag. InitTricks builds a table
 * of surf trick definitions and hands it to the engine. setKeys registers key combos, swipe
 * directions and single-purpose keys for those tricks. LoadEngine creates the surf engine with the
 * current keyMapping, so SetKeyMapping has to run first if the engine is to receive the surf
 * mapping. InitTricks, setKeys and LoadRiderTextures all go through
 * YREngineController.Instance.engine, so they depend on LoadEngine having assigned it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YRLauncher_Surf : YRLauncher{
	/// <summary>
	/// Skill values shared by several tricks. InitTricks passes them by value when it builds each
	/// YRTrick, so changing one later does not affect tricks that are already built. SKILL_SNAP
	/// feeds both Snap and Roundhouse, SKILL_ROLLER_TAISLIDE feeds Roller Tailslide and Roller 360,
	/// and SKILL_REVERSE feeds Reverse Air, Air Forward, Sushi Roll, Superman Air and Rodeo flip.
	/// </summary>
	public static float SKILL_SNAP = 100;
	public static float SKILL_ROLLER = 100;
	public static float SKILL_ROLLER_TAISLIDE = 100;
	public static float SKILL_REVERSE = 100;
	public static float SKILL_AIRGRAB = 100;
	public static float WIND_FORCE;
	
	    protected int __currentWave;
    	/// <summary>
    	/// Prefix for this class's log lines; LoadEngine prepends it to its debug message.
    	/// </summary>
    	protected string derivedTAG = "YRLauncher_Surf - ";

    	/// <summary>
    	/// Unity calls Awake when the object is loaded. It sets the surf flag on the shared
    	/// AppParams instance, so any code that reads AppParams.Instance.surf after this point sees
    	/// surf mode.
    	/// </summary>
    	private void Awake()
    	{
        	AppParams.Instance.surf = true;
    	}
    	
    	
	/// <summary>
	/// Rebuilds the whole trick table from scratch, so entries from an earlier call are dropped.
	/// Most tricks get a fresh Hashtable of scoring properties, and each measure (hollow, speed,
	/// angle, pose, height) has a min, max, opti and weight. In every table here opti lies between
	/// min and max and sometimes equals max. Each _0 value is never smaller than its _100 partner
	/// (Snap: balance_loss 25 then 10).
	/// </summary>
	public override void InitTricks(){
		tricks= new Dictionary<YRTrickName,YRTrick>();
		// Each real trick takes its scoring config from GetSurfConfig with its own name; only NONE
		// is given null instead.
		TrickScoreGlobalConfigs trickScoreConfigs = GlobalConfigs.Instance.trickScoreConfigs;
	
		Hashtable tricks_props;
		
		// Reassigning tricks_props before each trick gives that trick its own table. Reusing the
		// variable without a new Hashtable would make two tricks share one object.
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 25f;
		tricks_props["balance_loss_100"]= 10f;
		tricks_props["speed_loss_0"]= 3f;
		tricks_props["speed_loss_100"]= 2.5f;
		tricks_props["exec_time_0"]= 0.9f;
		tricks_props["exec_time_100"]= 0.7f;
		tricks_props["hollow_min"]= 0f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4.25f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 1f;
		// Snap is the only trick here with a negative angle_min, so its angle range (-20 to 45) is
		// the widest, with opti 20 near its middle.
		tricks_props["angle_min"] = -20f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 20f;
		tricks_props["angle_weight"]= 1f;
		tricks_props["pose_min"]= 2f;
		tricks_props["pose_max"]= 5f;
		tricks_props["pose_opti"]= 3.75f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 1f;
		tricks_props["height_opti"]= 0.5f;
		tricks_props["height_weight"]= 1f;
		// Built into a local first and stored below under the same enum key as its first argument.
		// Keeping the key and the name argument equal matters because lookups go by the dictionary
		// key.
		YRTrick trick = new YRTrick(YRTrickName.SNAP_SURF, "Snap", trickScoreConfigs.GetSurfConfig(YRTrickName.SNAP_SURF), "snap", 
			.875f, 5000f,false,false, false,
			YRLauncher_Surf.SKILL_SNAP, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-30 , 
			tricks_props, 
			0f, 1f,1f,0.1f,
			0.66f, 150, "", 0, 0);

		tricks[YRTrickName.SNAP_SURF] = trick;
		
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 50f;
		tricks_props["balance_loss_100"]= 30f;
		tricks_props["speed_loss_0"]= 6f;
		tricks_props["speed_loss_100"]= 5f;
		tricks_props["exec_time_0"]= 1.1f;
		tricks_props["exec_time_100"]= 0.8f;
		tricks_props["hollow_min"]= 0f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 1f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 1f;
		tricks_props["pose_max"]= 4f;
		tricks_props["pose_opti"]= 3f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 1f;
		tricks_props["height_opti"]= 0.92f;
		tricks_props["height_weight"]= 2f;
		
		// Roller uses the heavier balance and speed losses (50/30, 6/5) and the longest
		// exec_time_0 of the carve tricks (1.1), and height_opti 0.92 sits close to height_max 1.
		tricks[YRTrickName.ROLLER_SURF] = new YRTrick(YRTrickName.ROLLER_SURF, "Roller", trickScoreConfigs.GetSurfConfig(YRTrickName.ROLLER_SURF), "roller", .96f, 8000f, 
			false, false, false,  
			YRLauncher_Surf.SKILL_ROLLER, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 1f, 0f,
			0.45f, 200f, "", 0f, 0f);
			
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 60f;
		tricks_props["balance_loss_100"]= 50f;
		tricks_props["speed_loss_0"]= 7f;
		tricks_props["speed_loss_100"]= 6f;
		tricks_props["exec_time_0"]= 0.9f;
		tricks_props["exec_time_100"]= 0.7f;
		tricks_props["hollow_min"]= 2f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4.5f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 3f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 2f;
		tricks_props["pose_max"]= 4.5f;
		tricks_props["pose_opti"]= 3f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 2f;
		tricks_props["height_opti"]= 1f;
		tricks_props["height_weight"]= 1f;
		
		// The first trick passed true for its first two flags. Air Forward, Sushi Roll, Superman
		// Air and Rodeo flip repeat this exact argument pattern and property values, apart from
		// the numeric argument after the skill (-30 here, -45 for them).
		tricks[YRTrickName.REVERSE_AIR_SURF] = new YRTrick(YRTrickName.REVERSE_AIR_SURF, "Reverse Air", trickScoreConfigs.GetSurfConfig(YRTrickName.REVERSE_AIR_SURF), "reverse_air", .67f, 12000f, 
			true, true, false,  
			YRLauncher_Surf.SKILL_REVERSE, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-30, 
			tricks_props,
			0f, 1f, 0f, 0f,
			1f, 150f, "", 0f, 0f);
		
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 60f;
		tricks_props["balance_loss_100"]= 50f;
		tricks_props["speed_loss_0"]= 7f;
		tricks_props["speed_loss_100"]= 6f;
		tricks_props["exec_time_0"]= 1.5f;
		tricks_props["exec_time_100"]= 1.2f;
		tricks_props["hollow_min"]= 0f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 3.75f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 1f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 1f;
		tricks_props["pose_max"]= 4f;
		tricks_props["pose_opti"]= 2f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 1f;
		tricks_props["height_opti"]= 0.92f;
		tricks_props["height_weight"]= 2f;
		
		// Roller Tailslide and Roller 360 have identical property tables and arguments apart from
		// names, so a tuning change meant for both has to be made in both places.
		tricks[YRTrickName.ROLLER_TAILSLIDE_SURF] = new YRTrick(YRTrickName.ROLLER_TAILSLIDE_SURF, "Roller Tailslide", trickScoreConfigs.GetSurfConfig(YRTrickName.ROLLER_TAILSLIDE_SURF), "roller_tailslide", 1.46f, 10000f, 
			false, false, false,  
			YRLauncher_Surf.SKILL_ROLLER_TAISLIDE, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 1f, 0f,
			0.375f, 200f, "", 0f, 0f);

		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 50f;
		tricks_props["balance_loss_100"]= 40f;
		tricks_props["speed_loss_0"]= 6f;
		tricks_props["speed_loss_100"]= 5f;
		tricks_props["exec_time_0"]= 0.6f;
		tricks_props["exec_time_100"]= 0.5f;
		tricks_props["hollow_min"]= 2f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4.5f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 3f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 2.5f;
		tricks_props["pose_max"]= 4f;
		tricks_props["pose_opti"]= 3f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 2f;
		tricks_props["height_opti"]= 1f;
		tricks_props["height_weight"]= 1f;
		
		// Air Grab is the one trick that sets only the first of the three flags (true, false,
		// false).
		tricks[YRTrickName.AIR_GRAB_SURF] = new YRTrick(YRTrickName.AIR_GRAB_SURF, "Air Grab", trickScoreConfigs.GetSurfConfig(YRTrickName.AIR_GRAB_SURF), "air_grab", .83f, 12000f, 
			true, false, false,  
			YRLauncher_Surf.SKILL_AIRGRAB, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 0.2f, 0f,
			1f, 250f, "", 0f, 0f);
		
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 50f;
		tricks_props["balance_loss_100"]= 30f;
		tricks_props["speed_loss_0"]= 5f;
		tricks_props["speed_loss_100"]= 4f;
		tricks_props["exec_time_0"]= 0.8f;
		tricks_props["exec_time_100"]= 0.4f;
		tricks_props["hollow_min"]= 0f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 1f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 1.5f;
		tricks_props["pose_max"]= 4f;
		tricks_props["pose_opti"]= 2.5f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 1f;
		tricks_props["height_opti"]= 0.875f;
		tricks_props["height_weight"]= 2f;
		
		// Carving 360 passes a literal 1 where the other tricks pass a skill value, so no static
		// SKILL_ field tunes it.
		tricks[YRTrickName.CARVING_360_SURF] = new YRTrick(YRTrickName.CARVING_360_SURF, "Carving 360", trickScoreConfigs.GetSurfConfig(YRTrickName.CARVING_360_SURF), "carving360", 1f, 5000f, 
			false, false, false,  
			1, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 1f, 0f,
			0.3f, 300f, "", 0f, 0f);

		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 40f;
		tricks_props["balance_loss_100"]= 20f;
		tricks_props["speed_loss_0"]= 7f;
		tricks_props["speed_loss_100"]= 7f;
		tricks_props["exec_time_0"]= 0.6f;
		tricks_props["exec_time_100"]= 0.45f;
		tricks_props["hollow_min"]= 0f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 3f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.7f;
		tricks_props["speed_weight"]= 1f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 40f;
		tricks_props["angle_weight"]= 1f;
		tricks_props["pose_min"]= 2f;
		tricks_props["pose_max"]= 5f;
		tricks_props["pose_opti"]= 4f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 1f;
		tricks_props["height_opti"]= 0.7f;
		tricks_props["height_weight"]= 1f;
		
		// Roundhouse reuses SKILL_SNAP for its skill value and passes -160, the largest negative
		// value in this position. The display string is spelled "Roudhouse" as given.
		tricks[YRTrickName.ROUNDHOUSE_SURF] = new YRTrick(YRTrickName.ROUNDHOUSE_SURF, "Roudhouse", trickScoreConfigs.GetSurfConfig(YRTrickName.ROUNDHOUSE_SURF), "roundhouse", .875f, 5000f, 
			false, false, false,  
			YRLauncher_Surf.SKILL_SNAP, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-160, 
			tricks_props, 
			0, 1,1,0.2f,
			0.5f, 250f, "", 0f, 0f);
		
		// Floater is built with the same tricks_props object as Roundhouse, since no new Hashtable
		// is made in between. A change to that table through either trick is seen by both. It uses
		// a fixed skill value of 50.
		YRTrick floaterTrick = new YRTrick(YRTrickName.FLOATER_SURF, "Floater", trickScoreConfigs.GetSurfConfig(YRTrickName.FLOATER_SURF), "floater", 
			.875f, 5000f,false,false, false,
			50, true,
			0,
			tricks_props,
			0, 1, 1, 0, 
			1, 250, "",
			0,0);

		tricks[YRTrickName.FLOATER_SURF] = floaterTrick;

		// A placeholder entry under YRTrickName.NONE, so a lookup for NONE finds a trick instead
		// of failing. Its config and property table are null, so code reading them for NONE must
		// allow for null.
		YRTrick nothingtrick = new YRTrick(YRTrickName.NONE, "nothing", null, "nothing", 
			0, 0, false, false, false,
			0, false,
			0,
			null,
			0,0,0,0,
			0, 0, string.Empty,
			0,0);
		tricks[YRTrickName.NONE] = nothingtrick;
		
		//DEFAULT TRICKS
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 60f;
		tricks_props["balance_loss_100"]= 50f;
		tricks_props["speed_loss_0"]= 7f;
		tricks_props["speed_loss_100"]= 6f;
		tricks_props["exec_time_0"]= 1.5f;
		tricks_props["exec_time_100"]= 1.2f;
		tricks_props["hollow_min"]= 0f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 3.75f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 1f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 1f;
		tricks_props["pose_max"]= 4f;
		tricks_props["pose_opti"]= 2f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 1f;
		tricks_props["height_opti"]= 0.92f;
		tricks_props["height_weight"]= 2f;
		// Same values as the Roller Tailslide table above, rebuilt as a separate Hashtable.
		tricks[YRTrickName.ROLLER_360_SURF] = new YRTrick(YRTrickName.ROLLER_360_SURF, "Roller 360", trickScoreConfigs.GetSurfConfig(YRTrickName.ROLLER_360_SURF), "roller360", 1.46f, 10000f, 
			false, false, false,  
			YRLauncher_Surf.SKILL_ROLLER_TAISLIDE, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 1f, 0f,
			0.375f, 200f, "", 0f, 0f);
		
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 60f;
		tricks_props["balance_loss_100"]= 50f;
		tricks_props["speed_loss_0"]= 7f;
		tricks_props["speed_loss_100"]= 6f;
		tricks_props["exec_time_0"]= 0.9f;
		tricks_props["exec_time_100"]= 0.7f;
		tricks_props["hollow_min"]= 2f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4.5f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 3f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 2f;
		tricks_props["pose_max"]= 4.5f;
		tricks_props["pose_opti"]= 3f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 2f;
		tricks_props["height_opti"]= 1f;
		tricks_props["height_weight"]= 1f;
		
		// Air Forward, Sushi Roll, Superman Air and Rodeo flip below each get their own copy of
		// one identical property table.
		tricks[YRTrickName.FORWARD_AIR_SURF] = new YRTrick(YRTrickName.FORWARD_AIR_SURF, "Air Forward", trickScoreConfigs.GetSurfConfig(YRTrickName.FORWARD_AIR_SURF), "air_forward", .67f, 12000f, 
			true, true, false,  
			YRLauncher_Surf.SKILL_REVERSE, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 0f, 0f,
			1f, 150f, "", 0f, 0f);
		
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 60f;
		tricks_props["balance_loss_100"]= 50f;
		tricks_props["speed_loss_0"]= 7f;
		tricks_props["speed_loss_100"]= 6f;
		tricks_props["exec_time_0"]= 0.9f;
		tricks_props["exec_time_100"]= 0.7f;
		tricks_props["hollow_min"]= 2f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4.5f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 3f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 2f;
		tricks_props["pose_max"]= 4.5f;
		tricks_props["pose_opti"]= 3f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 2f;
		tricks_props["height_opti"]= 1f;
		tricks_props["height_weight"]= 1f;
		
		tricks[YRTrickName.SUSHI_ROLL_SURF] = new YRTrick(YRTrickName.SUSHI_ROLL_SURF, "Sushi Roll", trickScoreConfigs.GetSurfConfig(YRTrickName.SUSHI_ROLL_SURF), "sushi_roll", .67f, 12000f, 
			true, true, false,  
			YRLauncher_Surf.SKILL_REVERSE, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 0f, 0f,
			1f, 150f, "", 0f, 0f);
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 60f;
		tricks_props["balance_loss_100"]= 50f;
		tricks_props["speed_loss_0"]= 7f;
		tricks_props["speed_loss_100"]= 6f;
		tricks_props["exec_time_0"]= 0.9f;
		tricks_props["exec_time_100"]= 0.7f;
		tricks_props["hollow_min"]= 2f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4.5f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 3f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 2f;
		tricks_props["pose_max"]= 4.5f;
		tricks_props["pose_opti"]= 3f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 2f;
		tricks_props["height_opti"]= 1f;
		tricks_props["height_weight"]= 1f;
		
		tricks[YRTrickName.SUPERMAN_AIR_SURF] = new YRTrick(YRTrickName.SUPERMAN_AIR_SURF, "Superman Air", trickScoreConfigs.GetSurfConfig(YRTrickName.SUPERMAN_AIR_SURF), "superman", .67f, 12000f, 
			true, true, false,  
			YRLauncher_Surf.SKILL_REVERSE, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 0f, 0f,
			1f, 150f, "", 0f, 0f);
		tricks_props= new Hashtable();
		tricks_props["balance_loss_0"]= 60f;
		tricks_props["balance_loss_100"]= 50f;
		tricks_props["speed_loss_0"]= 7f;
		tricks_props["speed_loss_100"]= 6f;
		tricks_props["exec_time_0"]= 0.9f;
		tricks_props["exec_time_100"]= 0.7f;
		tricks_props["hollow_min"]= 2f;
		tricks_props["hollow_max"]= 5f;
		tricks_props["hollow_opti"]= 4.5f;
		tricks_props["hollow_weight"]= 1f;
		tricks_props["speed_min"]= 0.2f;
		tricks_props["speed_max"]= 1f;
		tricks_props["speed_opti"]= 0.9f;
		tricks_props["speed_weight"]= 3f;
		tricks_props["angle_min"]= 0f;
		tricks_props["angle_max"]= 45f;
		tricks_props["angle_opti"]= 45f;
		tricks_props["angle_weight"]= 2f;
		tricks_props["pose_min"]= 2f;
		tricks_props["pose_max"]= 4.5f;
		tricks_props["pose_opti"]= 3f;
		tricks_props["pose_weight"]= 2f;
		tricks_props["height_min"]= 0f;
		tricks_props["height_max"]= 2f;
		tricks_props["height_opti"]= 1f;
		tricks_props["height_weight"]= 1f;
		tricks[YRTrickName.RODEO_FLIP_SURF] = new YRTrick(YRTrickName.RODEO_FLIP_SURF, "Rodeo flip", trickScoreConfigs.GetSurfConfig(YRTrickName.RODEO_FLIP_SURF), "rodeoflip", .67f, 12000f, 
			true, true, false,  
			YRLauncher_Surf.SKILL_REVERSE, true, //1 - added for compability with editor (for which, only 7 first args were given)
			-45, 
			tricks_props,
			0f, 1f, 0f, 0f,
			1f, 150f, "", 0f, 0f);
		// Hands the finished table to the current engine. This needs LoadEngine to have assigned
		// YREngineController.Instance.engine first, or the call dereferences null.
		YREngineController.Instance.engine.setTricks(tricks);
	}
	
	
	/// <summary>
	/// Registers input for tricks with the engine in three forms: two-key combos, swipe directions
	/// and named single keys. Like InitTricks, it needs the engine to exist already.
	/// </summary>
	public override void setKeys(){
		// The position in this array pairs each trick with the key pair at the same index in
		// _keys. Both arrays hold 12 entries and must stay the same length and order (index 0 is
		// Snap with E,R; index 11 is Rodeo flip with E,H). Floater and NONE are absent here;
		// Floater is reached through key_floater instead.
		YRTrickName[] _tricks = new YRTrickName[] {YRTrickName.SNAP_SURF,YRTrickName.ROLLER_SURF,YRTrickName.REVERSE_AIR_SURF,
		YRTrickName.ROLLER_TAILSLIDE_SURF,YRTrickName.AIR_GRAB_SURF,YRTrickName.CARVING_360_SURF,
		YRTrickName.ROUNDHOUSE_SURF,YRTrickName.ROLLER_360_SURF,YRTrickName.FORWARD_AIR_SURF,
		YRTrickName.SUSHI_ROLL_SURF,YRTrickName.SUPERMAN_AIR_SURF,YRTrickName.RODEO_FLIP_SURF}; 

		// The same two keys appear in both orders for different tricks (E,R for Snap and R,E for
		// Roller Tailslide; E,G for Roundhouse and G,E for Roller 360), so the order inside each
		// pair is part of the mapping.
		KeyCode[][] _keys = new KeyCode[][]{
			new KeyCode[]{KeyCode.E,KeyCode.R},//snap
			new KeyCode[]{KeyCode.E,KeyCode.F},//roller
			new KeyCode[]{KeyCode.E,KeyCode.V},//reverse
			new KeyCode[]{KeyCode.R,KeyCode.E},//tailslide
			
			new KeyCode[]{KeyCode.V,KeyCode.E},//airgrab
			new KeyCode[]{KeyCode.F,KeyCode.E},//3drotation
			new KeyCode[]{KeyCode.E,KeyCode.G},//roudhouse
			new KeyCode[]{KeyCode.G,KeyCode.E},//360roller
			new KeyCode[]{KeyCode.G,KeyCode.R},//air forward
			new KeyCode[]{KeyCode.R,KeyCode.G},//sushi roll
			new KeyCode[]{KeyCode.G,KeyCode.B},//superman superman
			new KeyCode[]{KeyCode.E,KeyCode.H},//rodeo flip
		}; 
		// Only 8 of the 12 combo tricks get a swipe direction. Roller, Roller Tailslide, Roller
		// 360 and Air Forward have none, so they are reachable only through their key pairs.
		Dictionary<YRSwipeDirection,YRTrickName> swipeMapping = new Dictionary<YRSwipeDirection, YRTrickName>();
		// Dictionary.Add throws ArgumentException on a repeated key, so each of the eight
		// directions can be assigned only once.
		swipeMapping.Add(YRSwipeDirection.N, YRTrickName.AIR_GRAB_SURF);
		swipeMapping.Add(YRSwipeDirection.NE, YRTrickName.CARVING_360_SURF);
		swipeMapping.Add(YRSwipeDirection.E, YRTrickName.RODEO_FLIP_SURF);
		swipeMapping.Add(YRSwipeDirection.SE, YRTrickName.ROUNDHOUSE_SURF);
		swipeMapping.Add(YRSwipeDirection.S, YRTrickName.SNAP_SURF);
		swipeMapping.Add(YRSwipeDirection.SW, YRTrickName.REVERSE_AIR_SURF);
		swipeMapping.Add(YRSwipeDirection.W, YRTrickName.SUPERMAN_AIR_SURF);
		swipeMapping.Add(YRSwipeDirection.NW, YRTrickName.SUSHI_ROLL_SURF);

		// Named single-key actions, keyed by string. The values are boxed KeyCode entries, so the
		// engine has to use these exact key strings and cast back to KeyCode when it reads them.
		Hashtable key_params = new Hashtable();
		key_params["key_brake"] = KeyCode.S;
		key_params["key_quit"] = KeyCode.Y;
		key_params["key_gopro"] = KeyCode.Space;
		
		key_params["key_left"]= KeyCode.LeftArrow;
		key_params["key_right"]= KeyCode.RightArrow;
		key_params["key_up"]= KeyCode.UpArrow;
		key_params["key_down"]= KeyCode.DownArrow;
		key_params["key_tube"]= KeyCode.D;
		key_params["key_floater"]= KeyCode.T;
		
		YREngineController.Instance.engine.setKeys(_tricks,_keys,key_params, swipeMapping);
	}

    public override void SetKeyMapping()
    {
        // A new surf input mapping replaces any earlier one on each call. LoadEngine reads
        // keyMapping, so this must run before it for the engine to get this instance.
        keyMapping = new YRSurfInputMapping();
        // The visual mapping is optional. When it is absent the input mapping is still created,
        // but nothing on screen is initialised from it.
        if (visualKeyMapping != null){
            visualKeyMapping.InitVisualMapping(keyMapping);
        }
    }

    protected override void LoadRiderTextures()
    {
        // Resources.Load returns null for a missing path, and casting null to Texture stays null,
        // so a missing asset reaches setTexturesAndMeshes as null rather than failing here. A
        // found asset of another type would make the cast throw.
        Texture surfer = (Texture)Resources.Load("Textures/Rider/texture_surfer");
        Texture base_board = (Texture)Resources.Load("Textures/Rider/texture_shortboard");
        // Goes through the engine, so LoadEngine must already have run.
        YREngineController.Instance.engine.setTexturesAndMeshes(3, 1, surfer, base_board, 1, null);//null extraMesh
    }

    protected override void LoadEngine()// here goes all engine specific initialisations
    {
        // Logging happens only when the shared logLauncher flag is set.
        if (AppParams.Instance.logLauncher)
        {
            Debug.Log(derivedTAG + "Load Surf Engine");
        }
        // Creates the surf engine from the current gameplayManager and keyMapping and replaces any
        // engine already on the controller. Calls to engine methods made before this line reach
        // the earlier value instead.
        YREngineController.Instance.engine = new YRGameEngineSurf(gameplayManager, keyMapping);
    }


}
