/*
 * A splash-screen play button. Awake stores it in a static field and hides it, and ShowPlayButton
 * shows it again. Once the background load reports 100 it moves on screen, and pressing it lets
 * the loaded scene activate.
 */
using UnityEngine;

public class SB_SkipSplashScreen : SimpleButton
{

    public static GameObject s_PlayButton;

    protected Vector3 m_DefaultPosition;
    protected Vector3 m_HiddenPosition;

    void Awake()
    {
        s_PlayButton = gameObject;
        gameObject.SetActive(false);
    }

    private void Start()
    {
        m_DefaultPosition = transform.position;
        // Start runs on the first activation, so the button begins 1000 units to the right; for
        // example x=0 becomes x=1000.
        m_HiddenPosition = m_DefaultPosition + new Vector3(1000, 0, 0);

        transform.position = m_HiddenPosition;
    }

    private void Update()
    {
        if (Singleton<BackgroundSceneLoader>.Instance.GetCurrentLoadingProgress() == 100)
        {
            transform.position = m_DefaultPosition;
        }
    }

    protected override void Action()
    {
        Singleton<BackgroundSceneLoader>.Instance.AllowSceneActivation();
    }

    public static void ShowPlayButton()
    {
        if (s_PlayButton != null)
        {
            s_PlayButton.SetActive(true);
        }
    }
}
