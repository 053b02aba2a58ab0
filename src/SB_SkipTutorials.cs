/*
 * It takes two presses to skip a tutorial: the first turns the label and background white, and
 * every later press skips the current tutorial.
 */
using UnityEngine;

public class SB_SkipTutorials : SpecialButton {

    private UILabel m_ButtonText;
    private UISprite m_ButtonSprite;

    /// <summary>
    /// Never reset, so once it is set every press skips.
    /// </summary>
    private bool clickedOnce = false;

    void Awake()
    {
        m_ButtonText = transform.Find("Label").GetComponent<UILabel>();
        m_ButtonSprite = transform.Find("Background").GetComponent<UISprite>();
    }

    protected override void Action()
    {
        if (clickedOnce)
        {
            TutorialManager.SkipCurrentTutorial();
        }else{
            FirstClick();
        }
    }

    protected void FirstClick()
    {
        clickedOnce = true;
        m_ButtonText.color = Color.white;
        m_ButtonSprite.color = Color.white;
    }
}
