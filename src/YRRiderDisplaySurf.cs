/*
 * Surf version of the rider display. The constructor finds the SurferAnimController on
 * Engine/RiderControl. setTexturesAndMeshes chooses the rider object, puts the body, board and
 * optional fin textures on shared materials of named scene objects, and then tints them.
 * UpdateColor copies the environment's wave colour, made fully opaque, into each material's
 * _SilhouetteColor, while SetDebugColor writes _Color instead. A table from YRRiderAnimation
 * values to clip names is used by PlayAnimation.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRRiderDisplaySurf : YRRiderDisplay
{
    private Material body;
    private Material board;
    private Material fins;
    private Material hairs;
    /// <summary>
    /// Filled only by FillAnimationMapping. PlayAnimation indexes it directly.
    /// </summary>
    protected Dictionary<YRRiderAnimation, string> __animationMapping = new Dictionary<YRRiderAnimation, string>();

    public YRRiderDisplaySurf()
    {
        GameObject go = GameObject.Find("Engine/RiderControl");
        // If Engine/RiderControl is missing, animCtrl is left unset without any log. Only a
        // missing component on a found object logs a warning.
        if (go != null)
        {
            animCtrl = go.GetComponent<SurferAnimController>();
            if (animCtrl == null)
            {
                Debug.LogWarning("Engine/RiderControl::SurferAnimController NOT FOUND");
            }
        }
    }

    public override void setTexturesAndMeshes(int _idMeshBody, int _idMeshBoard, Texture _textBody, Texture _textBoard, int _idMeshFins, Texture _textFins)
    {
        // Only body mesh id 3 chooses a rider object, the light rider. Ids 1 and 2 only log, and
        // any other id leaves __rider3DObject as it was.
        if (_idMeshBody == 1)
        {
            Debug.Log("DEPREC");
        }
        else if (_idMeshBody == 2)
        {
            Debug.Log("DEPREC");
        }
        else if (_idMeshBody == 3)
        {
            ShowRiderLight();
            __rider3DObject = __riderLight;
        }

        __socle = GameObject.Find("socle");

        setObject(__rider3DObject);
        // root_skeleton, surfboard and hair are found by name across the scene, and a missing one
        // throws at .renderer. The sharedMaterial is edited in place, so every renderer using that
        // material changes too.
        body = GameObject.Find("root_skeleton").renderer.sharedMaterial;
        body.mainTexture = _textBody;

        board = GameObject.Find("surfboard").renderer.sharedMaterial;
        board.mainTexture = _textBoard;

        // Fins are optional. Without a fin texture the fins field keeps its previous value, which
        // is null on first use.
        if(_textFins != null)
        {
            fins = GameObject.Find("palme_droite").renderer.sharedMaterial;
            fins.mainTexture = _textFins;
        }

        hairs = GameObject.Find("hair").renderer.sharedMaterial;
        
        // Called after the materials are found, so the newly assigned materials get the silhouette
        // colour straight away.
        UpdateColor();
   }

    protected override void CheckMaterials()
    {
    }

    public override void UpdateColor()
    {
        Color color = YREnvironment.Instance.waveMainColor;

        // Alpha is forced to 1, so the silhouette is opaque whatever alpha the wave colour has.
        // The null checks skip materials not found yet, such as before setTexturesAndMeshes runs.
        color.a = 1;

        if (body != null)
            body.SetColor("_SilhouetteColor", color);

        if (board != null)
            board.SetColor("_SilhouetteColor", color);

        if (fins != null)
            fins.SetColor("_SilhouetteColor", color);

        if (hairs != null)
            hairs.SetColor("_SilhouetteColor", color);
    }

    private void FillAnimationMapping()
    {
        // Many animation states share one clip. Every crash state maps to "chute_glisse" and all
        // four take-off states map to "new_take_off". Add throws on a key already present, so the
        // table can be filled only once per instance.
        __animationMapping.Add(YRRiderAnimation.PADDLING                        , "rame");
        __animationMapping.Add(YRRiderAnimation.TAKE_OFF_BOTTOM_IN              , "new_take_off");
        __animationMapping.Add(YRRiderAnimation.TAKE_OFF_BOTTOM_OUT             , "new_take_off");
        __animationMapping.Add(YRRiderAnimation.LATE_TAKE_OFF_IN                , "new_take_off");
        __animationMapping.Add(YRRiderAnimation.LATE_TAKE_OFF_OUT               , "new_take_off");
        __animationMapping.Add(YRRiderAnimation.GLISSE                          , "pose_normal");
        __animationMapping.Add(YRRiderAnimation.GLISSE_UP                       , "pose_normal_up");
        __animationMapping.Add(YRRiderAnimation.GLISSE_DOWN                     , "pose_normal_down");
        __animationMapping.Add(YRRiderAnimation.ACCEL                           , "pose_acceleration");
        __animationMapping.Add(YRRiderAnimation.ACCEL_UP                        , "pose_accel_up");
        __animationMapping.Add(YRRiderAnimation.ACCEL_DOWN                      , "pose_accel_down");
        __animationMapping.Add(YRRiderAnimation.BRAKE                           , "pose_stall");
        __animationMapping.Add(YRRiderAnimation.BRAKE_UP                        , "pose_stall_up");
        __animationMapping.Add(YRRiderAnimation.BRAKE_DOWN                      , "pose_stall_down");
        __animationMapping.Add(YRRiderAnimation.DEFAULT_LANDING                 , "recep_ok");
        __animationMapping.Add(YRRiderAnimation.DEFAULT_CRASH                   , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.PADDLING_CRASH                  , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.TUBE_CRASH                      , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.LATE_TAKE_OFF_IN_CRASH          , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.AIR_LOUTRE_CRASH                , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.BODYBOARD_FORWARD_SPIN_CRASH    , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.BODYBOARD_REVERSE_SPIN_CRASH    , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.BODYBOARD_ROLLO_CRASH           , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.BODYBOARD_BACKFLIP_CRASH        , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.BODYBOARD_FORWARD_AIR_CRASH     , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.BODYBOARD_REVERSE_AIR_CRASH     , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.BODYBOARD_INVERT_AIR_CRASH      , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.BODYBOARD_ARS_CRASH             , "chute_glisse");
        __animationMapping.Add(YRRiderAnimation.CUTBACK_START                   , "pose_normal_down");
    }

    private void PlayAnimation(YRRiderAnimation anim)
    {
        // The dictionary indexer throws KeyNotFoundException for an animation that has not been
        // mapped.
        __rider3DObject.animation.Play(__animationMapping[anim]);
    }

    public void SetDebugColor(Color color)
    {
        // The parameter is a copy of the struct, so forcing alpha to 1 does not change the
        // caller's colour. The fins material is not touched here.
        color.a = 1f;

        if (body != null)
            body.SetColor("_Color", color);

        if (board != null)
            board.SetColor("_Color", color);

        if (hairs != null)
            hairs.SetColor("_Color", color);
    }
}
