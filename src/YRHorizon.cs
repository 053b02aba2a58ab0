/*
 * Drives a renderer's shared horizon material and its transform through dirty flags. Setters store
 * a position, main or reflect color, caustic bump texture or texture scale and raise a flag.
 * N_Update writes each flagged value to the material or transform once, clears the flag, and
 * scrolls a side offset every frame into _Decal. Because the method is not named Update, Unity
 * does not call it by message, so stored values reach the material only when other code calls
 * N_Update.
 */
using System;

using UnityEngine;

public class YRHorizon : MonoBehaviour {
    public bool runInEditMode = false;
    public bool initHorizonRequested = false;

    public Transform horizonTransform = null;
    public Material horizonMaterial = null;
    [SerializeField]
    private Color mainColor;
    private bool mainColorNeedsUpdate = false;
    [SerializeField]
    private Color reflectColor;
    private bool reflectColorNeedsUpdate = false;

    [SerializeField]
    private Texture2D caustic=null;
    private bool causticNeedsUpdate = false;

    private Vector3 initialPosition;
    private Vector3 horizonPosition;
    private Vector3 lastHorizonPosition;
    private bool horizonPositionNeedsUpdate = false;
    [SerializeField]
    private Vector2 horizonTexScale;
    private bool horizonScaleNeedsUpdate = false;

    [Range(-1,1)]
    public float factSideSpeed = 0.0f;
    public float sideSpeedMax = 1.0f;
    public float sideDecal = 0.0f;
    [Range(0,1)]
    public float calmVsShoppy = 0.0f;

	// Use this for initialization
	void Awake () {
        horizonTransform = transform;
        // Every renderer that shares this material sees the color, texture and offset writes.
        horizonMaterial = renderer.sharedMaterial;
        if (horizonMaterial == null) {
            Debug.LogWarning("No material on horizon O_O");
        }

        initialPosition = horizonTransform.position;
        InitParams();
	}

    public void InitHorizon() {
        // Returns to the position captured in Awake and clears the inspector request so that it
        // runs once.
        horizonPosition = initialPosition;
        InitParams();
        initHorizonRequested = false;
    }

    private void InitParams() {
        lastHorizonPosition = horizonPosition;
    }

    private void CheckParams() {
        // lastHorizonPosition changes only in InitParams, so after any move the editor path
        // re-flags and rewrites the position on every call until InitHorizon runs.
        if (lastHorizonPosition != horizonPosition) {
            horizonPositionNeedsUpdate = true;
        }
    }

	void N_Update () {
        if (Application.isEditor) {
            CheckParams();
            if (initHorizonRequested) {
                InitHorizon();
            }
        }
        
        if (horizonPositionNeedsUpdate) {
            UpdateHorizonPosition();
        }
        if (mainColorNeedsUpdate) {
            UpdateMainColor();
        }
        if (reflectColorNeedsUpdate) {
            UpdateReflectColor();
        }
        if (causticNeedsUpdate) {
            UpdateCaustics();
        }
        if (horizonScaleNeedsUpdate) {
            UpdateHorizonTexScale();
        }
        UpdateWaveSpeed();
    }

    #region Position
    public void UpdateHorizonPosition() {
        horizonTransform.localPosition = horizonPosition;
        horizonPositionNeedsUpdate = false;
    }

    public void SetHorizonPosition(Vector3 position) {
        horizonPosition = position;
        horizonPositionNeedsUpdate = true;
    }
    #endregion Position

    #region Color
    private void UpdateMainColor() {
        horizonMaterial.SetColor("_Color",mainColor);
        mainColorNeedsUpdate = false;
    }

    /// <summary>
    /// The color reaches the material on the next N_Update call, not at once.
    /// </summary>
    public void SetMainColor(Color color) {
        mainColor = color;
        mainColorNeedsUpdate = true;
    }

    private void UpdateReflectColor() {
        horizonMaterial.SetColor("_ReflectColor",reflectColor);
        reflectColorNeedsUpdate = false;
    }

    public void SetReflectColor(Color color) {
        reflectColor = color;
        reflectColorNeedsUpdate = true;
    }
    #endregion Color

    #region Texture
    private void UpdateCaustics() {
        horizonMaterial.SetTexture("_BumpMapChoppy", caustic);
        causticNeedsUpdate = false;
    }

    public void SetCausticTexture(ref Texture2D _causticTex) {
        caustic = _causticTex;
        causticNeedsUpdate = true;
    }

    private void UpdateHorizonTexScale() {
        horizonMaterial.SetTextureScale("_MainTex", horizonTexScale);
        horizonScaleNeedsUpdate = false;
    }

    public void SetHorizonTexScale(Vector2 scale) {
        SetHorizonTexScale(scale.x, scale.y);
    }

    public void SetHorizonTexScale(float scaleX, float scaleY) {
        horizonTexScale.x = scaleX;
        horizonTexScale.y = scaleY;
        horizonScaleNeedsUpdate = true;
    }
    #endregion Texture

    #region Wave Speed
    private void UpdateWaveSpeed() {
        // The % 1 applies to the frame step only. For factSideSpeed -1, sideSpeedMax 2 and a 0.05
        // s frame, the step is -0.1, so sideDecal rises by 0.1.
        sideDecal -= factSideSpeed * sideSpeedMax * Time.deltaTime % 1;
        horizonMaterial.SetFloat("_Decal", sideDecal);
    }

    public void SetFactSideSpeed(float _factSideSpeed) {
        factSideSpeed = _factSideSpeed;
    }
    #endregion Wave Speed
}
