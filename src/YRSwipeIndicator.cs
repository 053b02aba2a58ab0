/*
 * Blinks one of eight direction sprites. Init maps each direction to its sprite and sets every
 * sprite's alpha to 0. Blink reuses or adds a YRSwipeBlinker on the chosen sprite and restarts its
 * one-second fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRSwipeIndicator : MonoBehaviour
{
	public UISprite N;
	public UISprite NE;
	public UISprite E;
	public UISprite SE;
	public UISprite S;
	public UISprite SW;
	public UISprite W;
	public UISprite NW;

    Dictionary<YRSwipeDirection, UISprite> swipeIndicators;
	
	public void Init()
	{
        // A new dictionary on each call, so Init can run again without duplicate-key errors.
        swipeIndicators = new Dictionary<YRSwipeDirection, UISprite>();
        swipeIndicators.Add(YRSwipeDirection.N,N);
        swipeIndicators.Add( YRSwipeDirection.NE,NE);
		swipeIndicators.Add( YRSwipeDirection.E,E);
		swipeIndicators.Add(YRSwipeDirection.SE,SE);
		swipeIndicators.Add(YRSwipeDirection.S,S);
		swipeIndicators.Add(YRSwipeDirection.SW,SW);
		swipeIndicators.Add(YRSwipeDirection.W,W);
		swipeIndicators.Add(YRSwipeDirection.NW,NW);
        foreach(KeyValuePair<YRSwipeDirection, UISprite> element in swipeIndicators)
        {
			element.Value.alpha = 0;
		}
	}
	
	public void Blink(YRSwipeDirection dir)
	{
        try
        {
            UISprite sprite = swipeIndicators[dir];
            YRSwipeBlinker blinker = sprite.gameObject.GetComponent<YRSwipeBlinker>();
            if (blinker==null)
            {
                // The blinker is added the first time a direction blinks and reused after that.
                blinker = sprite.gameObject.AddComponent<YRSwipeBlinker>();
            }
            blinker.Init(sprite, 1);
        }
        catch
        {
            // Any failure, such as calling Blink before Init or passing NONE, rebuilds the map and
            // hides all sprites; that blink does not play.
            this.Init();
        }
	}
}
