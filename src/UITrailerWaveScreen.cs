/*
 * Shows and edits a wave shader's colors, shininess and calm-to-choppy factor. Open with arguments
 * stores the wave and an OK callback. The parameterless Open reopens with whatever was stored,
 * which lets the color loader return here. Slider handlers map 0 to 1 onto each factor's range,
 * and InitWaveScreen maps the current values back the other way.
 */
using UnityEngine;

public class UITrailerWaveScreen : MonoBehaviour {

    private GameObject myGameObject;
    public YRWaveShaderPilot wave { get; set; }

    public UISprite mainColorSprite;
    public UISprite reflectColorSprite;
    public UISprite specColorSprite;
    public UISprite flatColorSprite;
    public UISprite bottomColorSprite;
    public UISprite lipColorSprite;

    public UISlider calmChoppy;
    public UISlider shininess;

    public UITrailerLoadColorScreen colorLoaderScreen;

    private System.Action OnOk;


    public void Open(YRWaveShaderPilot wave, System.Action OnOk)
    {
        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(true);

        this.wave = wave;
        this.OnOk = OnOk;
        InitWaveScreen();
    }

    /// <summary>
    /// Needs wave set by an earlier Open call; otherwise InitWaveScreen reads from null.
    /// </summary>
    public void Open()
    {
        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(true);

        InitWaveScreen();
    }

    public void Close()
    {
        if (myGameObject == null)
        {
            myGameObject = gameObject;
        }
        myGameObject.SetActive(false);
    }

    public void InitWaveScreen()
    {
        mainColorSprite.color = wave.GetMainColor();
        reflectColorSprite.color = wave.GetReflectColor();
        specColorSprite.color = wave.GetSpecColor();
        flatColorSprite.color = wave.GetFlatColor();
        bottomColorSprite.color = wave.GetBottomColor();
        lipColorSprite.color = wave.GetLipColor();

        // The sliders show where the setters' lerps put the current values, so that showing them
        // changes nothing.
        shininess.sliderValue = Mathf.InverseLerp(0.3f, 500f, wave.GetShininessFactor());
        calmChoppy.sliderValue = Mathf.InverseLerp(0.05f, 1f, wave.GetCalmVsChoppyFactor());
    }


    public void SetWaveShininess(float shininess)
    {
        //shininess in [0.3, 500] range
        wave.SetShininessFactor(Mathf.Lerp(0.3f, 500f, shininess));
    }

    public void SetWaveCalmChoppy(float calmChoppy)
    {
        // Maps 0 to 1 onto 0.05 to 1, so slider 0 still gives 0.05 and not zero.
        wave.SetCalmChoppyFactor(Mathf.Lerp(0.05f, 1f, calmChoppy));
    }

    public void ClickOk()
    {
        if (OnOk != null)
        {
            OnOk();
        }
        Close();
    }

    public void ClickLoadColor()
    {
        Close();
        Debug.Log("Open Color Loader Screen");
        // Passes the parameterless Open as the loader's callback, so returning here rereads the
        // wave and shows any colors that were loaded.
        colorLoaderScreen.Open(Open);
    }

}
