/*
 * Drives one booster icon in the gameplay HUD. Enable shows the icon, with its max badge on or off
 * according to boosterStat. Highlight turns on the object's TweenScale and TweenRotation and can
 * switch them off again after a delay. The tween components are looked up only in Enable, so
 * calling Highlight before the first Enable does nothing.
 */
using UnityEngine;

public class GameplayBoosterView : MonoBehaviour
{
    private GameObject myGameObject;

    public GameplayBoosterType boosterType;
    public GameplayBoosterStat boosterStat;

    public GameObject maxIcon;

    private TweenScale tweenScale;
    private TweenRotation tweenRotation;

    public void Awake()
    {
        myGameObject = gameObject;

        if (maxIcon == null)
        {
            Debug.LogError("[GameplayBoosterView] - missing maxIcon public reference " + gameObject.name);
        }
    }

    public void Enable()
    {
        if (boosterStat == GameplayBoosterStat.MAX)
        {
            SetMax();
        }
        else
        {
            SetNormal();
        }
        myGameObject.SetActive(true);

        FindTweenings();
        // Leaves the tweens stopped, so a freshly shown icon stays still until it is highlighted.
        SwitchOff();
    }

    public void Disable()
    {
        myGameObject.SetActive(false);
    }

    public void SetNormal()
    {
        boosterStat = GameplayBoosterStat.NORMAL;
        maxIcon.SetActive(false);
    }

    public void SetMax()
    {
        boosterStat = GameplayBoosterStat.MAX;
        maxIcon.SetActive(true);
    }

    public void Highlight()
    {
        if (tweenScale != null)
        {
            tweenScale.enabled = true;
        }
        if (tweenRotation != null)
        {
            tweenRotation.enabled = true;
        }
    }
    public void Highlight(float duration)
    {
        Highlight();
        // Invoke calls SwitchOff by name after duration seconds. A second call before it fires
        // queues another SwitchOff rather than replacing the first.
        Invoke("SwitchOff", duration);
    }

    public void SwitchOff()
    {
        if (tweenScale != null)
        {
            tweenScale.enabled = false;
        }
        if (tweenRotation != null)
        {
            tweenRotation.enabled = false;
        }
    }

    private void FindTweenings()
    {
        tweenScale = GetComponent<TweenScale>();
        tweenRotation = GetComponent<TweenRotation>();
    }
}
