/*
 * Shows the sun's color and intensity on an NGUI screen. Open stores the sun and an OK callback
 * and fills the controls, and ClickOk runs the callback before closing.
 */
using UnityEngine;

public class UITrailerSkyScreen : MonoBehaviour {

    private GameObject myGameObject;
    public YRSun sun { get; set; }

    public UISprite sunColorSprite;
    public UISlider sunIntensitySlider;
    public UILabel sunIntensityLbl;

    private System.Action OnOk;

    public void Open( YRSun sun, System.Action OnOk)
    {
        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(true);

        this.sun = sun;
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
    }

    public void InitSkyScreen()
    {
        sunColorSprite.color = ColorTool.HexToColor(sun.color);
        sunIntensitySlider.sliderValue = sun.intensity;
        sunIntensityLbl.text = sun.intensity.ToString();
    }

    public void ClickOk()
    {
        if (OnOk != null)
        {
            // The callback runs while the screen is still open; Close comes after it.
            OnOk();
        }
        Close();
    }
}
