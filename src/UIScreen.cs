/*
 * Base for stack-managed screens that slide horizontally. Hiding tweens the screen to x = 3000 or
 * -3000 and adds a fade-out component. Showing places it offscreen when needed, activates it, adds
 * a fade-in and tweens it to x = 0. PushScreen registers with UIController before showing, while
 * PopScreen only asks the controller, which hides and re-shows screens itself.
 */
using UnityEngine;

public class UIScreen : MonoBehaviour
{

    public bool m_BlurBackground;

    public int ScreenID { get; set; }

    
    public bool GetBlurBackground()
    {
        return m_BlurBackground;
    }

    public virtual void HideScreen()
    {
        HideScreen(true);
    }

    // true to hide to the right, false to hide to the left
    public virtual void HideScreen(bool toTheRight)
    {
        Vector3 position = transform.localPosition;

        if (toTheRight)
        {
            LeanTween.moveLocal(gameObject, new Vector3(3000f, 0f, position.z), UIController.Instance.UIScreenTransitionTime);
        }
        else
        {
            LeanTween.moveLocal(gameObject, new Vector3(-3000f, 0f, position.z), UIController.Instance.UIScreenTransitionTime);
        }
        // An inactive screen gets only the tween, no fade-out.
        if (gameObject.activeSelf)
        {
            gameObject.AddComponent<UIScreenFadeOut>();
        }
    }

    public virtual void ShowScreen()
    {
        ShowScreen(false);
    }

    // true to show from the right, false to show from the left
    public virtual void ShowScreen(bool fromTheRight)
    {
        Vector3 position = transform.localPosition;

        // A screen already active at x = 0 is left in place, so re-showing it adds a fade-in
        // without sliding it in again.
        if (transform.localPosition.x != 0f || !gameObject.activeInHierarchy)
        {   
            if (fromTheRight)
            {
                transform.localPosition = new Vector3(3000f, 0f, position.z);
            }
            else
            {
                transform.localPosition = new Vector3(-3000f, 0f, position.z);
            }
        }

        gameObject.SetActive(true);
        gameObject.AddComponent<UIScreenFadeIn>();
        LeanTween.moveLocal(gameObject, new Vector3(0f, 0f, position.z), UIController.Instance.UIScreenTransitionTime);
    }

    public virtual void PushScreen()
    {
        UIController.Instance.PushScreen(this);
        ShowScreen();
    }

    public virtual void PopScreen()
    {
        UIController.Instance.PopScreen(this);
    }

    /// <summary>
    /// Subclasses return true to make UIController leave the screen below visible.
    /// </summary>
    public virtual bool IsPopUp()
    {
        return false;
    }

    public virtual bool IsDisplayed()
    {
        bool value = true;
		
        return gameObject.activeSelf == value;
    }
}
