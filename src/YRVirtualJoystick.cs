/*
 * Places and shows a virtual joystick drawn with NGUI anchors. SetPosition moves the base from a
 * normalized screen point, SetDirection offsets the stick, and Show and Hide toggle both sprites
 * together.
 */
using UnityEngine;

public class YRVirtualJoystick : MonoBehaviour
{

    public UnityEngine.Transform background, foreground;
    public UIAnchor anchor, stickAnchor;
    private bool isHidden;

    public float inchSize = 1f;
    public Vector2 direction { get; set; }

    public float directionClampFactor = .5f;


 
    void Awake()
    {
        if (background == null || foreground == null)
        {
            Debug.Log("Joystick null");
        }
    }

    public Vector2 SetPosition(Vector2 screenPosition)
    {
        // A zero position hides the joystick, but the anchor is still moved, to minus half the
        // screen in each axis.
        if (screenPosition == Vector2.zero)
        {
            Hide();
        }
        else if(isHidden)
        {
            Show();
        }

        // Converts 0 to 1 into pixels from the screen centre: x = 0.75 on a 1920-wide screen gives
        // 1440 - 960 = 480.
        screenPosition.x = (screenPosition.x * Screen.width) - (Screen.width * .5f);
        screenPosition.y = (screenPosition.y * Screen.height)- (Screen.height *.5f);
        


        anchor.pixelOffset = screenPosition;
        return screenPosition;
    }

    public Vector2 GetPosition()
    {
        Debug.Log("stickAnchor.pixelOffset : " + stickAnchor.pixelOffset);
        return stickAnchor.pixelOffset;
    }

    public void SetDirection(Vector2 dir)
    {
            // With the default factor, input (1, 0) becomes a relative offset of (0.5, 0).
            direction = dir * directionClampFactor;
            stickAnchor.relativeOffset = direction;
       
    }

    public void Show()
    {
        isHidden = false;
        background.gameObject.SetActive(true);
        foreground.gameObject.SetActive(true);
    }

    public void Hide()
    {
        isHidden = true;
        background.gameObject.SetActive(false);
        foreground.gameObject.SetActive(false);
    }

    public Vector2 GetSize()
    {
        UISprite sprite = background.GetComponent<UISprite>();
        Vector3 scale = sprite.cachedTransform.localScale;
        Vector2 size = sprite.relativeSize;
        // Multiplies each axis by the scale: a size of (1, 1) with a scale of (100, 100) gives 100
        // by 100.
        size.Scale(new Vector2(scale.x, scale.y));
        return size;
    }

    public void Grow()
    {
        // Scaled by deltaTime, so calling this every frame grows the size by one per second at any
        // frame rate.
        inchSize = inchSize + 1f * Time.deltaTime;
        NGUIDebug.Log("inches : " + inchSize);
    }

    public void Reduce()
    {
        inchSize = inchSize - 1f * Time.deltaTime;
        NGUIDebug.Log("inches : " + inchSize);
    }
}
