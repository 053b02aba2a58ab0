/*
 * Shows the cutback gauge. SetCutbackAngle maps the rider's angle onto the fill of currentValue
 * and mirrors the bar for the right side. Show marks a cutback in progress. HideWhenReady ends it
 * and schedules Hide, which hides the panel only if no new cutback started during the delay.
 * Instance finds an existing component on first use, or creates one on an object named after the
 * type.
 */
using UnityEngine;

public class UICutbackInfo : MonoBehaviour
{
    private static UICutbackInfo mInstance;

    public GameObject cutbackInfo;
    public Transform progressBarRootTr;

    public UISprite speedCheck;
    public UISprite fullCutback;
    public UISprite currentValue;

    private float currentAngle;
    private bool isLeftSide;
    private bool inCutback;

    private Vector3 leftSize = new Vector3(1f, 1f, 1f);
    private Vector3 rightSize = new Vector3(-1f, 1f, 1f);

    public static UICutbackInfo Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Searched only while no instance is cached. After that the cached reference is
                // returned without a lookup.
                mInstance = (UICutbackInfo)FindObjectOfType(typeof(UICutbackInfo));
                if (mInstance == null)
                {
                    string instanceName = typeof(UICutbackInfo).ToString();
                    GameObject instanceGO = GameObject.Find(instanceName);
                    if (instanceGO == null)
                    {
                        instanceGO = new GameObject();
                        instanceGO.name = instanceName;
                    }
                    mInstance = instanceGO.AddComponent<UICutbackInfo>();
                }
            }

            return mInstance;
        }
    }

    public void Awake()
    {
        speedCheck.fillAmount = 0.75f;
        fullCutback.fillAmount = 0.25f;
        currentValue.fillAmount = 0f;

        // inCutback is still false here, so the panel always starts hidden.
        Hide();
    }

    public void SetCutbackAngle(float angle, bool leftSide)
    {
        if (leftSide)
        {
            if (progressBarRootTr != null)
            {
                progressBarRootTr.localScale = leftSize;
            }

            if( angle > 180)
            {
                // Maps the angle into 0..1 of the bar. For example, 300 gives (30 % 180) / 180 ≈
                // 0.17, and 45 takes the other branch below: (135 % 180) / 180 = 0.75.
                currentValue.fillAmount = ((angle - 270f) % 180f)/ 180f;
            }
            else
            {
                currentValue.fillAmount = ((angle + 90f) % 180f)/ 180f;
            }
        }
        else
        {
            if (progressBarRootTr != null)
            {
                // A scale of -1 on x mirrors the bar horizontally for the right side.
                progressBarRootTr.localScale = rightSize;
            }

            if( angle > 180)
            {
                // The right side fills the complement, so the same 45 gives 1 − 0.75 = 0.25.
                currentValue.fillAmount = 1f - ((angle - 270f) % 180f)/ 180f;
            }
            else
            {
                currentValue.fillAmount = 1f - ((angle + 90f) % 180f)/ 180f;
            }
        }
    }

    public void Show()
    {
        inCutback = true;
        cutbackInfo.SetActive(true);
    }

    public void HideWhenReady(float time)
    {
        inCutback = false;
        Invoke("Hide", time);
    }

    public void Hide()
    {
        // A Show that arrives during the HideWhenReady delay sets inCutback again, and this check
        // then keeps the panel visible.
        if (!inCutback)
        {
            cutbackInfo.SetActive(false);
        }
    }

    public void HideImmediatly()
    {
        // Hides regardless of inCutback and leaves the flag as it is.
        cutbackInfo.SetActive(false);
    }
}
