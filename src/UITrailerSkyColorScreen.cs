/*
 * Lets a trailer editor change the sun's intensity and direction and the sky's rotation with NGUI
 * sliders. Open stores the sun, the sky and an OK callback, then copies their current values into
 * the controls, and the slider handlers write changes back. The sun direction is kept in target
 * with a fixed height targetH. Each direction slider moves one horizontal component before the sun
 * is turned to look along target. The shunt flag makes both direction handlers ignore the slider
 * updates that InitSunOrientation causes.
 */
using UnityEngine;

public class UITrailerSkyColorScreen : MonoBehaviour {

    private GameObject myGameObject;
    public YRSun sun;
    public YRSky sky;

    public UISprite sunColorSprite;
    public UISlider sunIntensitySlider;
    public UILabel sunIntensityLbl;

    public UISlider sunOrientationXSlider;
    public UILabel sunOrientationXLbl;

    public UISlider sunOrientationZSlider;
    public UILabel sunOrientationZLbl;

    public UISlider skyOrientationSlider;
    public UILabel skyOrientationLbl;

    public Vector3 target;

    public float minAngleX = 1f;
    /// <summary>
    /// Min above max reverses the mapping: slider 0 gives x = 1, slider 1 gives x = -1, and 0.25
    /// gives 0.5.
    /// </summary>
    public float maxAngleX = -1f;

    public float minAngleZ = -1f;
    public float maxAngleZ = 1f;

    /// <summary>
    /// This is the vertical part of every direction set here; because it is negative, the sun
    /// points downward.
    /// </summary>
    private float targetH = -0.3f;

    private System.Action OnOk;

    private bool shunt = true;

    public void Open( YRSun sun, YRSky sky, System.Action OnOk)
    {
        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(true);

        this.sun = sun;
        this.sky = sky;
        this.OnOk = OnOk;
        InitSkyScreen();
    }
    public void Close()
    {
        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(false);
        sun.guizmo.SetActive(false);
    }

    public void InitSkyScreen()
    {
        sun.guizmo.SetActive(true);
        sunColorSprite.color = ColorTool.HexToColor(sun.color);
        sunIntensitySlider.sliderValue = sun.intensity;
        sunIntensityLbl.text = sun.intensity.ToString();

        InitSunOrientation();

        // Maps a sky yaw of 0 to 359 degrees onto 0 to 1, so 179.5 degrees gives 0.5.
        skyOrientationSlider.sliderValue = sky.skyTransform.eulerAngles.y / 359f;
        skyOrientationLbl.text = (skyOrientationSlider.sliderValue * 359).ToString();
    }

    private void InitSunOrientation()
    {
        Vector3 sunForward = sun.transform.forward;
        Debug.DrawRay(sun.transform.position + Vector3.right * 0.05f, sunForward, Color.yellow, 5f);

        // This equals -sunForward.y, so projected is (0, sunForward.y, 0).
        float dotFromPerpendicular = Vector3.Dot(sunForward, Vector3.down);

        Vector3 projected = Vector3.down * dotFromPerpendicular;
        Debug.DrawRay(sun.transform.position, projected, Color.green, 5f);

        Vector3 perpendicularTarget = Vector3.up * targetH;
        Debug.DrawRay(sun.transform.position + Vector3.right * 0.05f, perpendicularTarget, Color.blue, 5f);

        // Scales the forward so its height equals targetH: a forward with y = -0.6 gives a ratio
        // of 0.5, halving x and z. A horizontal forward makes projected.y zero and the ratio
        // non-finite.
        float ratio = perpendicularTarget.y / projected.y;
        Vector3 newforward = sunForward * ratio;

        Debug.DrawRay(sun.transform.position, newforward, Color.magenta, 5f);

        // Raised while the sliders are set, so the direction handlers return at once instead of
        // rotating the sun from half-updated values.
        shunt = true;

        // The X slider shows z and the Z slider shows x, using the same ranges as their setters.
        target.x = newforward.x;
        target.y = targetH;
        target.z = newforward.z;
        sunOrientationXSlider.sliderValue = Mathf.InverseLerp(minAngleZ, maxAngleZ, newforward.z);
        sunOrientationZSlider.sliderValue = Mathf.InverseLerp(minAngleX, maxAngleX, newforward.x);

        shunt = false;
    }

    public void SetSunIntensity(float intensity)
    {
        sun.SetSunIntensity(intensity);
        sunIntensityLbl.text = sun.intensity.ToString();
    }

    public void SetSunOrientationX(float orientation)
    {
        if (shunt)
        {
            return;
        }

        target.z = Mathf.Lerp(minAngleZ, maxAngleZ, orientation);
        target.y = targetH;
        Debug.DrawRay(target, Vector3.up, Color.magenta);
        // LookRotation uses world up, so the new rotation replaces any roll the sun had.
        Quaternion localDirection = Quaternion.LookRotation(target);
        sun.transform.localRotation = localDirection;
    }

    public void SetSunOrientationZ(float orientation)
    {
        if (shunt)
        {
            return;
        }

        target.x = Mathf.Lerp(minAngleX, maxAngleX, orientation);
        target.y = targetH;
        Quaternion localDirection = Quaternion.LookRotation(target);
        sun.transform.localRotation = localDirection;
    }

    public void SetSkyOrientation(float skyOrientation)
    {
        float skylength = skyOrientation * 359f;
        sky.SetInitialSkyOrientation(skylength);
        skyOrientationLbl.text = skylength.ToString();
    }

    public void ClickOk()
    {
        if (OnOk != null)
        {
            OnOk();
        }
        Close();
    }

    public float sunOrientation { get; set; }
}
