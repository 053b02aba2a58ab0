/*
 * Surf version of the rider controller. It supplies the tuning tables, creates the surf display
 * and gerbes manager, and names animations by stance. A stance flag, regular by default, combines
 * with isGoingLeft to choose the R_ or G_ and FS_ or BS_ animation prefix and the socle offset of
 * 0 or ±90. initParams sets fixed gameplay values, two of them computed from others, and
 * initSkillsParams sets a _0 and _100 value for each skill. A switching trick flips the direction
 * once, in checkSwitch.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRRiderCtrlSurf : YRRiderCtrl
{
    /// <summary>
    /// These hide the base class statics of the same names. Code in this class reads -4 and 3, and
    /// GERBES_SPEED_Z keeps the default 0.
    /// </summary>
    public new static float GERBES_SPEED_X = -4;
    public new static float GERBES_SPEED_Y = 3;
    public static float GERBES_SPEED_Z;

    protected bool __isRegular;

    public YRRiderCtrlSurf(YRCameraCtrl _cameraCtrl) :
        base(_cameraCtrl)
    {
        // Surf zone data is initialised each time a surf rider controller is constructed.
        YRZonesData.InitZonesSurf();
        __isRegular = true;
    }

    public void setStance(bool _isRegular)
    {
        __isRegular = _isRegular;
    }

    public override void createRiderDisplay()
    {
        __riderDisplay = new YRRiderDisplaySurf();
    }

    public override void createGerbesManager()
    {
        // The emitter is looked up by name in the scene each time the manager is created. The
        // speeds passed are this class's hidden statics.
        __gerbesManager = new YRGerbesManager(GameObject.Find("GerbesEmitter"), 15, 2, GERBES_SPEED_X, GERBES_SPEED_Y, GERBES_SPEED_Z);
    }

    /// <summary>
    /// Get socle offset
    /// </summary>
    /// <returns></returns>
    public override float getOffsetSocle()
    {
        float offset = 0f;
        // Worked cases: regular going right gives 90 and regular going left gives 0. Goofy going
        // left gives -90 and goofy going right gives 0.
        if (__isRegular)
        {
            if (!isGoingLeft)
                offset = 90f;
        }
        else
        {
            if (isGoingLeft)
                offset = -90f;
        }
        return offset;
    }

    public override void initParams()
    {
        // A new dictionary is built on each call, so calling again does not hit Dictionary.Add's
        // duplicate-key exception.
        __params = new Dictionary<string, float>();

        __params.Add("speed_loss_at_take_off", 0f);
        __params.Add("speed_loss_going_up", 0.05f);

        __params.Add("speed_loss_braking", 15f);
        __params.Add("speedup_limit", 0.6f);
        __params.Add("speed_max", 10f);

        // These are added after speed_max and speedup_limit, which they are computed from: 10 ×
        // 0.2 = 2 for speed_low_limit and 0.6 × 10 = 6 for speed_limit.
        __params.Add("speed_low_limit", getParam("speed_max") * 0.2f);
        __params.Add("speed_limit", getParam("speedup_limit") * getParam("speed_max"));

        __params.Add("speed_gain_speedup", 20f);

        __params.Add("force_up_min", 0.1f);
        __params.Add("force_up_max", 0.5f);

        __params.Add("rotation_speed", 150f);

        __params.Add("rotation_speed_cut_back_min", 190.0f);
        __params.Add("rotation_speed_cut_back_max", 270.0f);

        __params.Add("friction", 0.45f);

        __params.Add("rider_angle_max_up", 45f);
        __params.Add("rider_angle_max_down", 45f);
        __params.Add("rider_angle_take_off", 45f);

        __params.Add("traveling_time", 1.0f);

        __params.Add("equilibre_perte_ralenti", 60f);
        __params.Add("perso_matos_poids_trick_easy", 0.5f);
        __params.Add("equilibre_perte_trick", 0.8f);
        __params.Add("coef_gain_equilibre", 25f);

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

        __params.Add("projection_z_power", 4.0f);

        __params.Add("max_delta_height_air_trick", 1.0f);

        __params.Add("pose_blocage", 10f);
        __params.Add("coef_profondeur_perte_equilibre_tube", 5.5f);
        __params.Add("tube_perte_equilibre", 150f);

        __params.Add("speed_loss_jumping", 0.9f);
        __params.Add("cutback_perte_vitesse", 7.0f);

        __params.Add("floater_time_max_0", 0.40f);
        __params.Add("floater_time_max_100", 0.80f);
        __params.Add("floater_speed_loss_0", 4f);
        __params.Add("floater_speed_loss_100", 2.0f);
        __params.Add("floater_pose_min_0", 2.2f);
        __params.Add("floater_pose_min_100", 1.9f);
        __params.Add("floater_delta_y_max", 0.9f);
    }

    /// <summary>
    /// Init skills params
    /// </summary>
    public override void initSkillsParams()
    {
        // Each skill gets a value at the _0 and _100 suffix. Some fall as the suffix rises, such
        // as speed_gain_speedup 30 to 15. Others rise, such as rotation_speed 110 to 150.
        __skillsParams = new Dictionary<string, float>();

        __skillsParams.Add("speed_loss_at_take_off_0", 0.7f);
        __skillsParams.Add("speed_loss_at_take_off_100", 0.6f);

        __skillsParams.Add("speedup_limit_0", 0.5f);
        __skillsParams.Add("speedup_limit_100", 0.7f);

        __skillsParams.Add("speed_gain_speedup_0", 30f);
        __skillsParams.Add("speed_gain_speedup_100", 15f);

        __skillsParams.Add("speed_gain_going_down_0", 1.5f);
        __skillsParams.Add("speed_gain_going_down_100", 3f);

        __skillsParams.Add("rotation_speed_0", 110f);
        __skillsParams.Add("rotation_speed_100", 150f);

        __skillsParams.Add("equilibre_perte_ralenti_0", 90f);
        __skillsParams.Add("equilibre_perte_ralenti_100", 60f);

        __skillsParams.Add("equilibre_perte_trick_0", 0.7f);
        __skillsParams.Add("equilibre_perte_trick_100", 0.8f);

        __skillsParams.Add("handling_trick_air_perte_0", 10f);
        __skillsParams.Add("handling_trick_air_perte_100", 5f);

        __skillsParams.Add("handling_trick_wave_perte_0", 20f);
        __skillsParams.Add("handling_trick_wave_perte_100", 10f);

        __skillsParams.Add("speed_loss_jumping_0", 0.5f);
        __skillsParams.Add("speed_loss_jumping_100", 0.8f);
        __skillsParams.Add("coef_profondeur_perte_equilibre_tube_0", 4.5f);
        __skillsParams.Add("coef_profondeur_perte_equilibre_tube_100", 6.5f);

        __skillsParams.Add("tube_perte_equilibre_0", 300f);
        __skillsParams.Add("tube_perte_equilibre_100", 150f);

        __skillsParams.Add("vitesse_perte_trick_0", 1f);
        __skillsParams.Add("vitesse_perte_trick_100", 0.6f);

        __skillsParams.Add("perso_cutback_gain_vitesse_0", 0.0f);
        __skillsParams.Add("perso_cutback_gain_vitesse_100", 0.0f);

        __skillsParams.Add("balance_loss_down_0", 70f);
        __skillsParams.Add("balance_loss_down_100", 50f);
    }

    public override void checkSwitch()
    {
        // Stops the current animation, reverses direction, and sets yaw to 315 when now going left
        // or 45 when going right. Clearing the flag makes this run once per switching trick.
        if (inSwitchingTrick)
        {
            __riderDisplay.stopAnim();
            isGoingLeft = !isGoingLeft;
            if (isGoingLeft) rotationY = 315f;
            else rotationY = 45f;
            inSwitchingTrick = false;
        }
    }

    public override void takeOffBottom()
    {
        // Plays the stance-prefixed take_off animation with toWaveState as its callback. It then
        // marks take-off and calls toWave at once, without waiting for that callback.
        __riderDisplay.playAnim(getName("take_off"), 0.325f, toWaveState);
        __riderDisplay.animCtrl.StartTakeOff();
        __isTakeOff = true;
        Debug.Log("Side Left : " + isGoingLeft);
        toWave();
    }
    

    public override void launchRecepAnim()
    {
        // Plays the stance-prefixed recep_ok animation with launchInterpo as its callback. The
        // anim controller's Land gets ReleaseKeysLock.
        __riderDisplay.playAnim(getName("recep_ok"), 0.35f, launchInterpo);
        __recepLength = 0.68f;
        __riderDisplay.animCtrl.Land(ReleaseKeysLock);
    }

    public override string getName(string _name)
    {
        string animName = string.Empty;
        // Regular stance: going left gives BS and going right gives FS. Goofy stance is mirrored.
        // For example, regular going left turns "take_off" into "R_BS_take_off", and goofy going
        // left gives "G_FS_take_off".
        if (__isRegular)
        {
            if (isGoingLeft) animName = "R_BS_" + _name;
            else animName = "R_FS_" + _name;
        }
        else
        {
            if (isGoingLeft) animName = "G_FS_" + _name;
            else animName = "G_BS_" + _name;
        }
        return animName;
    }

    public override string getCutbackEndName()
    {
        string _ret = "fin_cutback";
        // This uses the side opposite to getName. Regular going left gives "R_FS_fin_cutback", and
        // goofy going left gives "G_BS_fin_cutback".
        if (__isRegular)
        {
            if (isGoingLeft) _ret = "R_FS_" + _ret;
            else _ret = "R_BS_" + _ret;
        }
        else
        {
            if (isGoingLeft) _ret = "G_BS_" + _ret;
            else _ret = "G_FS_" + _ret;
        }
        return _ret;
    }

    public override string getCutbackName()
    {
        string _ret = "cutback_2";
        // This uses the same side mapping as getName. Regular going left gives "R_BS_cutback_2",
        // and goofy going right gives "G_BS_cutback_2".
        if (__isRegular)
        {
            if (isGoingLeft) _ret = "R_BS_" + _ret;
            else _ret = "R_FS_" + _ret;
        }
        else
        {
            if (isGoingLeft) _ret = "G_FS_" + _ret;
            else _ret = "G_BS_" + _ret;
        }
        return _ret;
    }
}
