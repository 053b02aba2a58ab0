/*
 * Main trailer menu that routes to four sub-screens: sky color, wave, sky loader and wave loader.
 * Each Open method closes this window, logs, then opens its sub-screen and passes this window's
 * own Open method as a callback. The sky color and wave screens also receive values read from the
 * YREnvironment singleton when the screen opens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;
using Transform = UnityEngine.Transform;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;


public class UITrailerMainScreen : UITrailerWindow
{
    public UITrailerSkyColorScreen skyScreen;
    public UITrailerWaveScreen waveScreen;
    public UITrailerLoadWaveScreen loadWaveScreen;
    public UITrailerLoadSkyScreen loadSkyScreen;
    
    public void OnClickSkyLoader()
    {
        OpenSkyLoaderScreen();
    }
    public void OpenSkyLoaderScreen()
    {
        Close();
        Debug.Log("Open Sky Loader Screen");
        // Open is passed as a method group here, not invoked; this window stays closed until that
        // callback runs.
        loadSkyScreen.Open(Open);
    }
    public void OnClickSky()
    {
        Debug.Log("Click Sky Color");
        OpenSkyScreen();
    }
    public void OpenSkyScreen()
    {
        Close();
        Debug.Log("Open Sky Color Screen");
        // Sun and sky are read from YREnvironment.Instance at the moment of the click.
        skyScreen.Open(YREnvironment.Instance.sun,YREnvironment.Instance.sky, Open);        
    }
    /// <summary>
    /// Only closes the sky screen; unlike the Open methods, it neither closes nor reopens this
    /// window.
    /// </summary>
    public void CloseSkyScreen()
    {
        Debug.Log("Close Sky Color Screen");
        skyScreen.Close();
    }
    public void OnClickWaveLoader()
    {
        OpenWaveLoaderScreen();
    }
    public void OpenWaveLoaderScreen()
    {
        Close();
        Debug.Log("Open Wave Loader Screen");
        loadWaveScreen.Open(Open);
    }
    public void OnClickWave()
    {
        Debug.Log("Click Wave Color");
        OpenWaveScreen();
    }
    public void OpenWaveScreen()
    {
        Close();
        Debug.Log("Open Wave Screen");
        // The wave screen gets only the wave shader, from the same singleton.
        waveScreen.Open(YREnvironment.Instance.waveShader, Open);        
    }
        
}
