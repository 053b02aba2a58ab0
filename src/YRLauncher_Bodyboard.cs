/*
 * Sets up the bodyboard game mode. It builds the trick table from the global trick configs plus
 * tuning values written inline, binds each trick to a two-key sequence and a swipe direction,
 * picks the bodyboard input mapping, loads the rider textures and creates the bodyboard engine.
 * InitTricks, setKeys and LoadRiderTextures all write into YREngineController.Instance.engine, so
 * they act on whichever engine is stored there when they run. LoadEngine is what puts a
 * YRGameEngineBodyboard there, built from the keyMapping field, so SetKeyMapping has to come
 * before it for the bodyboard mapping to reach the engine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YRLauncher_Bodyboard : YRLauncher
{
    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------   ATTRIBUTES  -----------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================  

    protected string derivedTAG = "[YRLauncher_Bodyboard] - ";

    // Derived attributes
    private TricksGlobalConfigs tricksConfigs;
    /// <summary>
    /// Both are cached from GlobalConfigs on every InitTricks call. tricksConfigs supplies balance
    /// loss, speed loss, spin rotation times and projection vectors; trickScoreConfigs supplies
    /// each trick's score config.
    /// </summary>
    private TrickScoreGlobalConfigs trickScoreConfigs;
	
    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------   CONSTRUCTOR  ----------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================    
	
    public YRLauncher_Bodyboard() : base()
	{
	}
	
    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------   SKILLS  -----------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================     
    
    public static float SKILL_SPIN = 100;
    /// <summary>
    /// These skill values are static, so every launcher instance shares them. A trick copies the
    /// float when InitTricks builds it, so a change made afterwards only affects tricks built by a
    /// later InitTricks call. Invert Air, Reverse Air and Forward Air do not read any of these
    /// fields.
    /// </summary>
    public static float SKILL_ROLLO = 100;
    public static float SKILL_BACKFLIP = 100;
    public static float SKILL_REVERSE = 100;
    public static float SKILL_ARS = 100;

    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------  INIT TRICKS  -----------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================  
    
	/// <summary>
    /// Initializes the tricks.
    /// </summary>
    public override void InitTricks()
    {
        if (AppParams.Instance.logLauncher)
            Debug.Log(derivedTAG + "Init Tricks");
        
        // The configs are re-read on every call, so edits to GlobalConfigs take effect the next
        // time the trick table is rebuilt.
        tricksConfigs = GlobalConfigs.Instance.tricksConfigs;
        trickScoreConfigs = GlobalConfigs.Instance.trickScoreConfigs;
        
        // A fresh dictionary replaces any earlier one, so calling InitTricks again rebuilds the
        // whole table rather than adding to it. Each entry below is written with the indexer,
        // which overwrites a repeated name instead of throwing.
        tricks = new Dictionary<YRTrickName, YRTrick>();
        
        //-----------------
        //Forward Spin
        //-----------------
        Hashtable parameters_FS = new Hashtable();
        // Each trick gets paired _0 and _100 values for balance loss, speed loss and execution
        // time. Both spins take their times from tricksConfigs, while every other trick writes
        // them inline, and in each inline pair the _0 time is the longer one.
        parameters_FS["balance_loss_0"] = tricksConfigs.balanceLoss0ForwardSpin;
        parameters_FS["balance_loss_100"] = tricksConfigs.balanceLoss100ForwardSpin;
        parameters_FS["speed_loss_0"] = tricksConfigs.speedLoss0ForwardSpin;
        parameters_FS["speed_loss_100"] = tricksConfigs.speedLoss100ForwardSpin;
        parameters_FS["exec_time_0"] = tricksConfigs.rotationTime0ForwardSpin;
        parameters_FS["exec_time_100"] = tricksConfigs.rotationTime100ForwardSpin;
        // Parameters validation functions
        parameters_FS["hollow_min"] = 0f;
        // Each of the five rated quantities (hollow, speed, angle, pose, height) has a min, max,
        // opti and weight. In every table in this method opti lies within min and max. Here the
        // largest weight, 2, is on speed.
        parameters_FS["hollow_max"] = 5f;
        parameters_FS["hollow_opti"] = 4f;
        parameters_FS["hollow_weight"] = 1f;
        parameters_FS["speed_min"] = 0.2f;
        parameters_FS["speed_max"] = 1f;
        parameters_FS["speed_opti"] = 0.9f;
        parameters_FS["speed_weight"] = 2f;
        // angle
            parameters_FS["angle_min"] = -45f;
            // In this table angle is the only range that goes negative: it runs symmetrically from
            // -45 to 45, but the optimum sits off-centre at 10.
            parameters_FS["angle_max"] = 45f;
            parameters_FS["angle_opti"] = 10f;
            parameters_FS["angle_weight"] = 1f;
        // pose
            parameters_FS["pose_min"] = 1f;
            parameters_FS["pose_max"] = 5f;
            parameters_FS["pose_opti"] = 3.5f;
            parameters_FS["pose_weight"] = 1f;
        // height 
            parameters_FS["height_min"] = 0f;
            parameters_FS["height_max"] = 1f;
            parameters_FS["height_opti"] = 0.5f;
            parameters_FS["height_weight"] = 1f;
        // Spins have no projection vector: the three floats after the parameter table are 0, 0, 1,
        // followed by 0.2, 0.5 and 150, which every projected trick leaves at zero. The first of
        // the three booleans is false for both spins and true for each trick that has a projection
        // vector.
        tricks[YRTrickName.FORWARD_SPIN_BODYBOARD] = new YRTrick(YRTrickName.FORWARD_SPIN_BODYBOARD, "Forward Spin", trickScoreConfigs.forwardSpinConfig, "forward_spin", 0.80f, 5000f, false, false, false, SKILL_SPIN, true, -20f, parameters_FS, 0f, 0f, 1f, 0.2f, 0.5f, 150f, string.Empty, 0f, 0f);
        
        //-----------------
        //El Rollo
        //-----------------
        Hashtable parameters_ELR = new Hashtable();
        parameters_ELR["balance_loss_0"] = tricksConfigs.balanceLoss0Rollo;
        parameters_ELR["balance_loss_100"] = tricksConfigs.balanceLoss100Rollo;
        parameters_ELR["speed_loss_0"] = tricksConfigs.speedLoss0Rollo;
        parameters_ELR["speed_loss_100"] = tricksConfigs.speedLoss100Rollo;
        // El Rollo's execution times are fixed here, 0.7 s at the _0 end and 0.5 s at _100,
        // instead of coming from the rotation times in tricksConfigs.
        parameters_ELR["exec_time_0"] = 0.7f;
        parameters_ELR["exec_time_100"] = 0.5f;
        // Parameters validation functions
        parameters_ELR["hollow_min"] = 1f;
        parameters_ELR["hollow_max"] = 5f;
        parameters_ELR["hollow_opti"] = 4.5f;
        // Compared with Forward Spin, this table narrows the hollow, speed, angle and pose windows
        // and widens height to 0 to 2. It puts the highest weight in the table, 3, on pose, with
        // hollow, speed and angle at 2.
        parameters_ELR["hollow_weight"] = 2f;
        parameters_ELR["speed_min"] = 0.3f;
        parameters_ELR["speed_max"] = 1f;
        parameters_ELR["speed_opti"] = 0.85f;
        parameters_ELR["speed_weight"] = 2f;
        // angle 
            parameters_ELR["angle_min"] = 0f;
            parameters_ELR["angle_max"] = 45f;
            parameters_ELR["angle_opti"] = 40f;
            parameters_ELR["angle_weight"] = 2f;
        // pose 
            parameters_ELR["pose_min"] = 2.5f;
            parameters_ELR["pose_max"] = 5f;
            parameters_ELR["pose_opti"] = 3.5f;
            parameters_ELR["pose_weight"] = 3f;
        // height 
            parameters_ELR["height_min"] = 0f;
            parameters_ELR["height_max"] = 2f;
            parameters_ELR["height_opti"] = 1f;
            parameters_ELR["height_weight"] = 1f;
        // Projection vector
        Vector3 projection_vect_elRollo = new Vector3(tricksConfigs.projectionRollo.x, tricksConfigs.projectionRollo.y, tricksConfigs.projectionRollo.z);
        tricks[YRTrickName.EL_ROLLO_BODYBOARD] = new YRTrick(YRTrickName.EL_ROLLO_BODYBOARD, "El Rollo", trickScoreConfigs.rolloConfig, "rollo", 0.80f, 6000f, true, false, false, SKILL_ROLLO, false, -30f, parameters_ELR, projection_vect_elRollo.x, projection_vect_elRollo.y, projection_vect_elRollo.z, 0f, 0f, 0f, string.Empty, 0f, 0f);
        
        //-----------------
        //Backflip
        //-----------------
        Hashtable parameters_BF = new Hashtable();
        parameters_BF["balance_loss_0"] = tricksConfigs.balanceLoss0Backflip;
        parameters_BF["balance_loss_100"] = tricksConfigs.balanceLoss100Backflip;
        parameters_BF["speed_loss_0"] = tricksConfigs.speedLoss0Backflip;
        parameters_BF["speed_loss_100"] = tricksConfigs.speedLoss100Backflip;
        parameters_BF["exec_time_0"] = 1.1f;
        // Backflip's fixed times are 1.1 s and 0.8 s. ARS uses 1.15 and 0.85, and Invert Air 0.9
        // and 0.6, even though their rating windows are almost the same.
        parameters_BF["exec_time_100"] = 0.8f;
        // Parameters validation functions
        parameters_BF["hollow_min"] = 2f;
        parameters_BF["hollow_max"] = 5f;
        parameters_BF["hollow_opti"] = 4.5f;
        // Backflip, ARS and Invert Air share identical hollow, angle, pose and height windows.
        // Backflip and ARS also match on speed, while Invert Air's speed optimum is 0.9 instead of
        // 0.85.
        parameters_BF["hollow_weight"] = 1f;
        parameters_BF["speed_min"] = 0.4f;
        parameters_BF["speed_max"] = 1f;
        parameters_BF["speed_opti"] = 0.85f;
        parameters_BF["speed_weight"] = 2f;
        // angle 
            parameters_BF["angle_min"] = 10f;
            parameters_BF["angle_max"] = 45f;
            parameters_BF["angle_opti"] = 40f;
            parameters_BF["angle_weight"] = 1f;
        // pose 
            parameters_BF["pose_min"] = 2.75f;
            // The pose window of 2.75 to 4.25 is 1.5 wide, the narrowest in this method. It has
            // weight 2.5, so these three tricks ask for a tightly bounded pose.
            parameters_BF["pose_max"] = 4.25f;
            parameters_BF["pose_opti"] = 3.5f;
            parameters_BF["pose_weight"] = 2.5f;
        // height 
            parameters_BF["height_min"] = 0f;
            parameters_BF["height_max"] = 2f;
            parameters_BF["height_opti"] = 1f;
            parameters_BF["height_weight"] = 1f;
        // Projection vector
        Vector3 projection_vect_backflip = new Vector3(tricksConfigs.projectionBackflip.x, tricksConfigs.projectionBackflip.y, tricksConfigs.projectionBackflip.z);
        // Built like El Rollo, with the first boolean true and the projection components in the
        // float slots, but with -45 where El Rollo passes -30 and a score value of 10000.
        tricks[YRTrickName.BACKFLIP_BODYBOARD] = new YRTrick(YRTrickName.BACKFLIP_BODYBOARD, "BackFlip", trickScoreConfigs.backflipConfig, "backflip", 0.8f, 10000f, true, false, false, SKILL_BACKFLIP, false, -45f, parameters_BF, projection_vect_backflip.x, projection_vect_backflip.y, projection_vect_backflip.z, 0f, 0f, 0f, string.Empty, 0f, 0f);
        
        //-----------------
        //ARS
        //-----------------
        Hashtable parameters_ARS = new Hashtable();
        parameters_ARS["balance_loss_0"] = tricksConfigs.balanceLoss0ARS;
        parameters_ARS["balance_loss_100"] = tricksConfigs.balanceLoss100ARS;
        parameters_ARS["speed_loss_0"] = tricksConfigs.speedLoss0ARS;
        parameters_ARS["speed_loss_100"] = tricksConfigs.speedLoss100ARS;
        parameters_ARS["exec_time_0"] = 1.15f;
        parameters_ARS["exec_time_100"] = 0.85f;
        // Parameters validation functions
        parameters_ARS["hollow_min"] = 2f;
        parameters_ARS["hollow_max"] = 5f;
        parameters_ARS["hollow_opti"] = 4.5f;
        parameters_ARS["hollow_weight"] = 1f;
        parameters_ARS["speed_min"] = 0.4f;
        parameters_ARS["speed_max"] = 1f;
        parameters_ARS["speed_opti"] = 0.85f;
        parameters_ARS["speed_weight"] = 2f;
        // angle
            parameters_ARS["angle_min"] = 10f;
            parameters_ARS["angle_max"] = 45f;
            parameters_ARS["angle_opti"] = 40f;
            parameters_ARS["angle_weight"] = 1f;
        // pose 
            parameters_ARS["pose_min"] = 2.75f;
            parameters_ARS["pose_max"] = 4.25f;
            parameters_ARS["pose_opti"] = 3.5f;
            parameters_ARS["pose_weight"] = 2.5f;
        // height 
            parameters_ARS["height_min"] = 0f;
            parameters_ARS["height_max"] = 2f;
            parameters_ARS["height_opti"] = 1f;
            parameters_ARS["height_weight"] = 1f;
        // Projection vector
        Vector3 projection_vect_ARS = new Vector3(tricksConfigs.projectionARS.x, tricksConfigs.projectionARS.y, tricksConfigs.projectionARS.z);
        // ARS is the only trick that fills the trailing string and two floats, with "ARS_180",
        // 0.75 and 0.75. Every other entry passes string.Empty and zeros there, so any code that
        // depends on those slots sees values only for ARS.
        tricks[YRTrickName.ARS_BODYBOARD] = new YRTrick(YRTrickName.ARS_BODYBOARD, "ARS", trickScoreConfigs.arsConfig, "ARS_360", 1.125f, 9000f, true, false, false, SKILL_ARS, false, -45f, parameters_ARS, projection_vect_ARS.x, projection_vect_ARS.y, projection_vect_ARS.z, 0f, 0f, 0f, "ARS_180", 0.75f, 0.75f);

        //-----------------
        //Reverse Spin
        //-----------------
        Hashtable parameters_RS = new Hashtable();
        parameters_RS["balance_loss_0"] = tricksConfigs.balanceLoss0ReverseSpin;
        parameters_RS["balance_loss_100"] = tricksConfigs.balanceLoss100ReverseSpin;
        parameters_RS["speed_loss_0"] = tricksConfigs.speedLoss0ReverseSpin;
        parameters_RS["speed_loss_100"] = tricksConfigs.speedLoss100ReverseSpin;
        parameters_RS["exec_time_0"] = tricksConfigs.rotationTime0ReverseSpin;
        // Like Forward Spin, the execution times come from tricksConfigs rotation times rather
        // than inline values.
        parameters_RS["exec_time_100"] = tricksConfigs.rotationTime100ReverseSpin;
        // Parameters validation functions
        parameters_RS["hollow_min"] = 0f;
        parameters_RS["hollow_max"] = 5f;
        parameters_RS["hollow_opti"] = 3f;
        parameters_RS["hollow_weight"] = 1f;
        parameters_RS["speed_min"] = 0.2f;
        parameters_RS["speed_max"] = 1f;
        parameters_RS["speed_opti"] = 0.65f;
        // Reverse Spin asks for less speed than Forward Spin: the optimum is 0.65 against 0.9 and
        // the weight is 1 against 2. Its heaviest weight, 3, is on angle.
        parameters_RS["speed_weight"] = 1f;
        // angle
            parameters_RS["angle_min"] = -20f;
            parameters_RS["angle_max"] = 45f;
            parameters_RS["angle_opti"] = 25f;
            // The angle window runs from -20 to 45 with the optimum at 25, so it is shifted upward
            // from Forward Spin's symmetric -45 to 45.
            parameters_RS["angle_weight"] = 3f;
        // pose 
            parameters_RS["pose_min"] = 1f;
            parameters_RS["pose_max"] = 4f;
            parameters_RS["pose_opti"] = 2f;
            parameters_RS["pose_weight"] = 1f;
        // height 
            parameters_RS["height_min"] = 0f;
            parameters_RS["height_max"] = 1f;
            parameters_RS["height_opti"] = 0.6f;
            parameters_RS["height_weight"] = 1f;
        // Same spin layout as Forward Spin, with 0, 0, 1 in the projection slots, but it passes
        // 0.45, 0.9 and 350 in the next three slots and 1.3 instead of 0.80.
        tricks[YRTrickName.REVERSE_SPIN_BODYBOARD] = new YRTrick(YRTrickName.REVERSE_SPIN_BODYBOARD, "Reverse Spin", trickScoreConfigs.reverseSpinConfig, "reverse_spin", 1.3f, 5000f, false, false, false, SKILL_REVERSE, false, -30f, parameters_RS, 0f, 0f, 1f, 0.45f, 0.9f, 350f, string.Empty, 0f, 0f);
        
        
        
        
        //-----------------
        //Invert Air
        //-----------------
        Hashtable parameters_IA = new Hashtable();
        parameters_IA["balance_loss_0"] = tricksConfigs.balanceLoss0InvertAir;
        parameters_IA["balance_loss_100"] = tricksConfigs.balanceLoss100InvertAir;
        parameters_IA["speed_loss_0"] = tricksConfigs.speedLoss0InvertAir;
        parameters_IA["speed_loss_100"] = tricksConfigs.speedLoss100InvertAir;
        parameters_IA["exec_time_0"] = 0.9f;
        // Invert Air has the shortest fixed times of the projected tricks, 0.9 s and 0.6 s.
        parameters_IA["exec_time_100"] = 0.6f;
        // Parameters validation functions
        parameters_IA["hollow_min"] = 2f;
        parameters_IA["hollow_max"] = 5f;
        parameters_IA["hollow_opti"] = 4.5f;
        parameters_IA["hollow_weight"] = 1f;
        parameters_IA["speed_min"] = 0.4f;
        parameters_IA["speed_max"] = 1f;
        parameters_IA["speed_opti"] = 0.9f;
        parameters_IA["speed_weight"] = 2f;
        // angle 
            parameters_IA["angle_min"] = 10f;
            parameters_IA["angle_max"] = 45f;
            parameters_IA["angle_opti"] = 40f;
            parameters_IA["angle_weight"] = 1f;
        // pose 
            parameters_IA["pose_min"] = 2.75f;
            parameters_IA["pose_max"] = 4.25f;
            parameters_IA["pose_opti"] = 3.5f;
            parameters_IA["pose_weight"] = 2.5f;
        // height 
            parameters_IA["height_min"] = 0f;
            parameters_IA["height_max"] = 2f;
            parameters_IA["height_opti"] = 1f;
            parameters_IA["height_weight"] = 1f;
        // Projection vector
        Vector3 projection_vect_invertAir = new Vector3(tricksConfigs.projectionInvertAir.x, tricksConfigs.projectionInvertAir.y, tricksConfigs.projectionInvertAir.z);
        // Passes 0 in the skill slot instead of a SKILL_ field, so the static skill values never
        // reach this trick.
        tricks[YRTrickName.INVERT_AIR_BODYBOARD] = new YRTrick(YRTrickName.INVERT_AIR_BODYBOARD, "Invert Air", trickScoreConfigs.invertAirConfig, "invert", 0.833f, 9000f, true, false, false, 0f, false, -45f, parameters_IA, projection_vect_invertAir.x, projection_vect_invertAir.y, projection_vect_invertAir.z, 0f, 0f, 0f, string.Empty, 0f, 0f);
        
        
        
        //-----------------
        //Reverse Air
        //-----------------
        Hashtable parameters_RA = new Hashtable();
        parameters_RA["balance_loss_0"] = tricksConfigs.balanceLoss0ReverseAir;
        parameters_RA["balance_loss_100"] = tricksConfigs.balanceLoss100ReverseAir;
        parameters_RA["speed_loss_0"] = tricksConfigs.speedLoss0ReverseAir;
        parameters_RA["speed_loss_100"] = tricksConfigs.speedLoss100ReverseAir;
        parameters_RA["exec_time_0"] = 1.1f;
        parameters_RA["exec_time_100"] = 0.8f;
        // Parameters validation functions
        parameters_RA["hollow_min"] = 2f;
        parameters_RA["hollow_max"] = 5f;
        parameters_RA["hollow_opti"] = 4f;
        parameters_RA["hollow_weight"] = 1f;
        parameters_RA["speed_min"] = 0.6f;
        parameters_RA["speed_max"] = 1f;
        parameters_RA["speed_opti"] = 1f;
        // Reverse Air shares the highest speed floor with Forward Air, 0.6. Its optimum equals its
        // maximum of 1, and speed has weight 3, the largest in its table.
        parameters_RA["speed_weight"] = 3f;
        // angle 
            parameters_RA["angle_min"] = 0f;
            parameters_RA["angle_max"] = 45f;
            parameters_RA["angle_opti"] = 30f;
            parameters_RA["angle_weight"] = 1f;
        // pose 
            parameters_RA["pose_min"] = 2f;
            parameters_RA["pose_max"] = 5f;
            parameters_RA["pose_opti"] = 3f;
            parameters_RA["pose_weight"] = 2f;
        // height 
            parameters_RA["height_min"] = 0f;
            parameters_RA["height_max"] = 2f;
            parameters_RA["height_opti"] = 1f;
            parameters_RA["height_weight"] = 1f;
        // Projection vector
        Vector3 projection_vect_reverseAir = new Vector3(tricksConfigs.projectionReverseAir.x, tricksConfigs.projectionReverseAir.y, tricksConfigs.projectionReverseAir.z);
        // Takes a literal 100 in the skill slot. That matches the SKILL_ defaults, but it will not
        // follow changes made to those fields.
        tricks[YRTrickName.REVERSE_AIR_BODYBOARD] = new YRTrick(YRTrickName.REVERSE_AIR_BODYBOARD, "Reverse Air", trickScoreConfigs.airReverseConfig, "air_reverse", 1.25f, 12000f, true, false, false, 100f, false, -30f, parameters_RA, projection_vect_reverseAir.x, projection_vect_reverseAir.y, projection_vect_reverseAir.z, 0f, 0f, 0f, string.Empty, 0f, 0f);
        
        
        
        //-----------------
        //Forward Air
        //-----------------
        Hashtable parameters_FA = new Hashtable();
        parameters_FA["balance_loss_0"] = tricksConfigs.balanceLoss0ForwardAir;
        parameters_FA["balance_loss_100"] = tricksConfigs.balanceLoss100ForwardAir;
        parameters_FA["speed_loss_0"] = tricksConfigs.speedLoss0ForwardAir;
        parameters_FA["speed_loss_100"] = tricksConfigs.speedLoss100ForwardAir;
        parameters_FA["exec_time_0"] = 1f;
        parameters_FA["exec_time_100"] = 0.8f;
        // Parameters validation functions
        parameters_FA["hollow_min"] = 2f;
        parameters_FA["hollow_max"] = 5f;
        parameters_FA["hollow_opti"] = 4f;
        parameters_FA["hollow_weight"] = 1f;
        parameters_FA["speed_min"] = 0.6f;
        // Forward Air is the only trick whose speed_max goes above 1, reaching 1.1.
        parameters_FA["speed_max"] = 1.1f;
        parameters_FA["speed_opti"] = 1f;
        parameters_FA["speed_weight"] = 3f;
        // angle
            parameters_FA["angle_min"] = 25f;
            parameters_FA["angle_max"] = 46f;
            // The angle window, 25 to 46, is the narrowest in the method (21 degrees), and the
            // optimum of 45 sits near its top. With weight 3 it counts as much as speed.
            parameters_FA["angle_opti"] = 45f;
            parameters_FA["angle_weight"] = 3f;
        // pose 
            parameters_FA["pose_min"] = 2f;
            parameters_FA["pose_max"] = 5f;
            parameters_FA["pose_opti"] = 3f;
            parameters_FA["pose_weight"] = 2f;
        // height 
            parameters_FA["height_min"] = 0f;
            parameters_FA["height_max"] = 2f;
            parameters_FA["height_opti"] = 1f;
            parameters_FA["height_weight"] = 1f;
        // Projection vector
        Vector3 projection_vect_forwardAir = new Vector3(tricksConfigs.projectionForwardAir.x, tricksConfigs.projectionForwardAir.y, tricksConfigs.projectionForwardAir.z);
        // Like Invert Air, it passes 0 in the skill slot, so SKILL_ values do not reach it.
        tricks[YRTrickName.FORWARD_AIR_BODYBOARD] = new YRTrick(YRTrickName.FORWARD_AIR_BODYBOARD, "Forward Air", trickScoreConfigs.airForwardConfig, "air_forward", 1.29f, 12000f, true, false, false, 0f, false, -45f, parameters_FA, projection_vect_forwardAir.x, projection_vect_forwardAir.y, projection_vect_forwardAir.z, 0f, 0f, 0f, string.Empty, 0f, 0f);
        
        
        // Do nothing
        tricks[YRTrickName.NONE] = new YRTrick(YRTrickName.NONE, "nothing", null, "nothing", 0f, 0f, false, false, false, 0f, false, 0f, null, 0f, 0f, 0f, 0f, 0f, 0f, string.Empty, 0f, 0f);
        
        // The engine receives the finished dictionary with nine entries: the eight tricks plus
        // NONE, whose score config and parameter table are null.
        YREngineController.Instance.engine.setTricks(tricks);
    }
    
    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------   SET KEYS  -----------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================   
	
    /// <summary>
    /// Sets the keys.
    /// </summary>
    public override void setKeys()
    {
        // Trick names and key sequences are two arrays of eight in the same order, so entry i of
        // one belongs with entry i of the other. Reordering just one of them rebinds tricks.
        YRTrickName[] __trickNames = new YRTrickName[8]
        {
            YRTrickName.FORWARD_SPIN_BODYBOARD, YRTrickName.REVERSE_SPIN_BODYBOARD, YRTrickName.EL_ROLLO_BODYBOARD, YRTrickName.INVERT_AIR_BODYBOARD,
            YRTrickName.BACKFLIP_BODYBOARD, YRTrickName.ARS_BODYBOARD, YRTrickName.FORWARD_AIR_BODYBOARD, YRTrickName.REVERSE_AIR_BODYBOARD

        };
        
        // Every sequence has two keys and includes E. Each pair of tricks uses the same two keys
        // in opposite order; for example, E then R is Forward Spin and R then E is Reverse Spin.
        KeyCode[][] __keySequences = new KeyCode[8][]
        {
            new KeyCode[2]{ KeyCode.E, KeyCode.R },
            new KeyCode[2]{ KeyCode.R, KeyCode.E },
            new KeyCode[2]{ KeyCode.E, KeyCode.F },
            new KeyCode[2]{ KeyCode.F, KeyCode.E },
            new KeyCode[2]{ KeyCode.E, KeyCode.G },
            new KeyCode[2]{ KeyCode.G, KeyCode.E },
            new KeyCode[2]{ KeyCode.E, KeyCode.V},
            new KeyCode[2]{ KeyCode.V, KeyCode.E }
        };
        
        // All eight swipe directions map to different tricks, so each trick has exactly one swipe.
        // Mirrored directions pair related tricks, such as E for Forward Spin and W for Reverse
        // Spin, or NE for Forward Air and NW for Reverse Air. Add throws ArgumentException on a
        // repeated direction, so a duplicate entry fails here.
        Dictionary<YRSwipeDirection, YRTrickName> __swipeReferential = new Dictionary<YRSwipeDirection, YRTrickName>();
        __swipeReferential.Add(YRSwipeDirection.N, YRTrickName.EL_ROLLO_BODYBOARD);
        __swipeReferential.Add(YRSwipeDirection.E, YRTrickName.FORWARD_SPIN_BODYBOARD);
        __swipeReferential.Add(YRSwipeDirection.S, YRTrickName.INVERT_AIR_BODYBOARD);
        __swipeReferential.Add(YRSwipeDirection.W, YRTrickName.REVERSE_SPIN_BODYBOARD);
        __swipeReferential.Add(YRSwipeDirection.NE, YRTrickName.FORWARD_AIR_BODYBOARD);
        __swipeReferential.Add(YRSwipeDirection.NW, YRTrickName.REVERSE_AIR_BODYBOARD);
        __swipeReferential.Add(YRSwipeDirection.SE, YRTrickName.ARS_BODYBOARD);
        __swipeReferential.Add(YRSwipeDirection.SW, YRTrickName.BACKFLIP_BODYBOARD);
        
        // Non-trick controls are keyed by string name. None of these keys (S, Y, Space, the
        // arrows, D) appears in the trick sequences above, so no key is bound twice.
        Hashtable keysReferential = new Hashtable();
        keysReferential["key_brake"] = KeyCode.S;
        keysReferential["key_quit"] = KeyCode.Y;
        keysReferential["key_gopro"] = KeyCode.Space;
        keysReferential["key_left"] = KeyCode.LeftArrow;
        keysReferential["key_right"] = KeyCode.RightArrow;
        keysReferential["key_up"] = KeyCode.UpArrow;
        keysReferential["key_down"] = KeyCode.DownArrow;
        keysReferential["key_tube"] = KeyCode.D;

        // Passes the trick order, sequences, controls and swipe map to the current engine in a
        // single call.
        YREngineController.Instance.engine.setKeys(__trickNames, __keySequences, keysReferential, __swipeReferential);
    }
    
    
    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------   SET KEY MAPPING  ------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================   
	
	public override void SetKeyMapping()
	{
		// Each call replaces the mapping with a new bodyboard mapping. The visual key display is
		// set up only when visualKeyMapping is assigned; otherwise the mapping is stored without
		// it.
		keyMapping = new YRBodyboardInputMapping();
		if (visualKeyMapping != null)
			visualKeyMapping.InitVisualMapping(keyMapping);
	}
    
    
    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------   LOAD RIDER TEXTURES  --------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================     

	protected override void LoadRiderTextures()
	{
        // Texture Bodyboarder
        Texture __textBodyBoarder = (Texture)Resources.Load("Textures/Rider/texture_bodyboarder");
        // Resources.Load returns null for a path it cannot find, and casting null keeps it null,
        // so a missing texture reaches the engine as null instead of failing at this point.
        Texture __textBodyBoard = (Texture)Resources.Load("Textures/Rider/texture_bodyboard");
        Texture __textPalmes = (Texture)Resources.Load("Textures/Rider/texture_palmes");

        // Set textures
		YREngineController.Instance.engine.setTexturesAndMeshes(3, 1, __textBodyBoarder, __textBodyBoard, 1, __textPalmes);
	}
    
    //============================================================================================================================================
    //============================================================================================================================================    
	//------------------------   LOAD ENGINE  ----------------------------------------------------------------------------------------------------
	//============================================================================================================================================
	//============================================================================================================================================  
    
	/// <summary>
    /// Loads the engine.
    /// </summary>
    protected override void LoadEngine()
    {
        // The new engine replaces whatever the controller held, and its constructor receives only
        // gameplayManager and keyMapping. Tricks, keys and textures must therefore be set again on
        // this instance.
        if (AppParams.Instance.logLauncher)
            Debug.Log(derivedTAG + "Load BodyBoard Engine");
        
		// Engine loading
		YREngineController.Instance.engine = new YRGameEngineBodyboard(gameplayManager, keyMapping);
    }
}
