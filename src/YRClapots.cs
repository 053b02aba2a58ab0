/*
 * Drives a renderer's shared material and its transform from values set by other code, and holds
 * most writes until the next Update through dirty flags. Setters store a position, caustic texture
 * or texture scale and raise a flag. Update applies each flagged value once and clears that flag,
 * while InitMaterial writes its shader values at once. Update also advances a side-scroll offset
 * on every frame and pushes it to the shader, so Awake must have found a material before Update or
 * InitMaterial run.
 */
using System;

using UnityEngine;

public class YRClapots : MonoBehaviour {
    public bool runInEditMode = false;
    public bool initClapotsRequested = false;

    public Transform clapotsTransform = null;
    public Material clapotsMaterial = null;
    [SerializeField]
    private Texture2D caustic = null;
    private bool causticNeedsUpdate = false;

    private Vector3 initialPosition;
    private Vector3 clapotsPosition;
    private Vector3 lastClapotsPosition;
    private bool clapotsPositionNeedsUpdate = false;
    [SerializeField]
    private Vector2 clapotsTexScale;
    private bool clapotsScaleNeedsUpdate = false;

    [Range(-1,1)]
    public float factSideSpeed = 0.0f;
    public float sideSpeedMax = 1.0f;
    public float sideDecal = 0.0f;

    // Use this for initialization
    void Awake () {
        clapotsTransform = transform;
        // sharedMaterial is the asset shared by every renderer that uses it, so the shader writes
        // below reach all of them, not a per-object copy.
        clapotsMaterial = renderer.sharedMaterial;
        if (clapotsMaterial == null) {
            Debug.LogWarning("No material on clapots O_O");
        }
        initialPosition = clapotsTransform.position;
        InitParams();
    }

    public void InitHorizon() {
        clapotsPosition = initialPosition;
        InitParams();
        initClapotsRequested = false;
    }

    private void InitParams() {
        lastClapotsPosition = clapotsPosition;
    }

    public void InitMaterial(float tiling, Color color, float calmVSchoppy, float activeCam, float BumpAmt, float limit){
        clapotsMaterial.SetFloat ("tiling", tiling);
        clapotsMaterial.SetColor ("_Color", color);
        clapotsMaterial.SetFloat ("_calmVSchoppy", calmVSchoppy);
        clapotsMaterial.SetFloat ("_activeCam", activeCam);
        clapotsMaterial.SetFloat ("_BumpAmt", BumpAmt);
        clapotsMaterial.SetFloat ("_limit", limit);
    }

    private void CheckParams() {
        // lastClapotsPosition is refreshed only by InitParams, so once clapotsPosition differs
        // from it, the editor path re-flags and rewrites the position on every frame.
        if (lastClapotsPosition != clapotsPosition) {
            clapotsPositionNeedsUpdate = true;
        }
    }

    // Update is called once per frame
    void Update () {
        if (Application.isEditor) {
            CheckParams();
            if (initClapotsRequested) {
                InitHorizon();
            }
        }

        if (clapotsPositionNeedsUpdate) {
            UpdateHorizonPosition();
        }
        if (causticNeedsUpdate) {
            UpdateCaustics();
        }
        if (clapotsScaleNeedsUpdate) {
            UpdateClapotsTexScale();
        }
        UpdateWaveSpeed();
    }

    #region Position
    public void UpdateHorizonPosition() {
        clapotsTransform.localPosition = clapotsPosition;
        clapotsPositionNeedsUpdate = false;
    }

    public void SetHorizonPosition(Vector3 position) {
        clapotsPosition = position;
        clapotsPositionNeedsUpdate = true;
    }
    #endregion Position

    #region Texture
    private void UpdateCaustics() {
        clapotsMaterial.SetTexture("_BumpMapClapots", caustic);
        causticNeedsUpdate = false;
    }

    public void SetCausticTexture(ref Texture2D _causticTex) {
        caustic = _causticTex;
        causticNeedsUpdate = true;
    }

    private void UpdateClapotsTexScale() {
        clapotsMaterial.SetTextureScale("_MainTex", clapotsTexScale);
        clapotsScaleNeedsUpdate = false;
    }

    public void SetClapotsTexScale(Vector2 scale) {
        SetClapotsTexScale(scale.x, scale.y);
    }

    public void SetClapotsTexScale(float scaleX, float scaleY) {
        clapotsTexScale.x = scaleX;
        clapotsTexScale.y = scaleY;
        clapotsScaleNeedsUpdate = true;
    }

    #endregion Texture

    #region Wave Speed
    private void UpdateWaveSpeed() {
        // The % 1 binds to the product, not to sideDecal. With factSideSpeed 0.5, sideSpeedMax 1
        // and a 0.02 s frame, the step is 0.01 and sideDecal drops by 0.01 each frame without
        // wrapping; a negative factSideSpeed makes it rise.
        sideDecal -= factSideSpeed*sideSpeedMax * Time.deltaTime % 1;
        clapotsMaterial.SetFloat("_Decal", sideDecal);
    }

    public void SetFactSideSpeed(float _factSideSpeed) {
        // The value is not clamped here; only the inspector slider holds factSideSpeed to -1..1.
        factSideSpeed = _factSideSpeed;
    }
    #endregion Wave Speed
}
