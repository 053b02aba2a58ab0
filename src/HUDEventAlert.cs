/*
 * Scales this object in and out with a TweenScale. Show tweens from the current scale to maxSize,
 * and Hide tweens from it to minSize. While a show or hide is running, Update copies the live
 * scale into current, so reversing midway starts from wherever the previous tween had reached.
 */
using UnityEngine;

[RequireComponent(typeof(TweenScale))]
public class HUDEventAlert : MonoBehaviour 
{
    private GameObject myGameObject;
    private Transform myTransform;
    public TweenScale fade;
    
    public bool show;
    public bool hide;
    public Vector3 minSize = Vector3.zero;
    public Vector3 maxSize = Vector3.one;
    public Vector3 current = Vector3.zero;
    
    
    public void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
        
        if (fade == null)
        {
            // If no tween is assigned in the inspector, uses the one on this object, or adds one
            // when there is none.
            fade = GetComponent<TweenScale>();
            
            if (fade == null)
                fade = gameObject.AddComponent<TweenScale>();
        }
    }
    
    public void Start()
    {
        // Starts fully shrunk with the tween stopped, so the alert is invisible until Show.
        myTransform.localScale = Vector3.zero;
        fade.enabled = false;
        show = false;
        hide = false;
    }

    public void Update()
    {
        if (show || hide)
        {
            current = myTransform.localScale;
        }
    }
    
    
    public void Show()
    {
        show = true;
        hide = false;
        fade.Reset();
        fade.from = current;
        fade.to = maxSize;
        
        fade.enabled = true;
    }
    
    public void Hide()
    {
        show = false;
        hide = true;
        fade.from = current;
        fade.to = minSize;
        
       fade.enabled = true;
    }
    
    public void StopTween()
    {
        show = false;
        hide = false;
        fade.enabled = false;
    }
}
