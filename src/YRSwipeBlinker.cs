/*
 * Fades a sprite once: alpha follows cos(time) from 1 toward -1 until time reaches π. Init
 * restarts the fade.
 */
using UnityEngine;

public class YRSwipeBlinker : MonoBehaviour
{
    private UISprite sprite;
    private float time;
    private float speed;
    private float duration;
    private float maxTime;
    public void Init(UISprite sprite, float duration)
    {
        this.sprite = sprite;
        this.duration = duration;
        this.time = 0;
        // With speed π·duration, time reaches π after 1/duration seconds: 1 s for duration 1, 0.5
        // s for 2.
        this.speed = Mathf.PI * duration;

    }

    public void Update()
    {
        if (time < Mathf.PI)
        {
            time += (speed) * Time.deltaTime;
            // Alpha passes zero halfway through; the last write happens with time at or just past
            // π, so alpha ends near -1.
            this.sprite.alpha = Mathf.Cos(time);
        }
  
    }
}
