using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class to handle basic behaviour of Objects with animations. 
/// Can play a single named animation or calculate an interpolation with two animations.
/// </summary>
public class YRObject3DManager 
{
    #region Typedefs




    //Nested enum for the current move
    protected enum Move : int
    {
        NONE = 0,
        ANIMATION = 1,
        INTERPOLATION = 2
    }
    #endregion

    #region Attributes

    /// <summary>
    /// Maps animation name to Unity AnimationState, filled by setObject().
    /// </summary>
    protected Dictionary<string, AnimationState> __anims;

    //Model in the world
    protected GameObject __object;

    //Pose representations for poses based on bones perception
    protected Hashtable __interpoStartPose = null;
    protected Hashtable __interpoDestPose = null;

    //Time in seconds since the beginning of the move (animation or interpolation)
    protected float __moveTimeSinceStart = 0f;

    //Time in seconds for the end of the move
    protected float __moveEndTime = 0f;

    //Current Move (no move, an animation or an interpolation)
    protected Move __currentMove = Move.NONE;

    //Method called when a move (animation or interpolation) ends
    protected System.Action __moveCb = null;

    //Name of the pose
    protected string __moveName = null;

    //Unity's animation to use for the animation
    protected AnimationState __anim = null;

    protected bool __paused = false;
    
    #endregion

    #region : Constructor and Behaviour Methods

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="_objectName">Name of the object's GameObject in the world</param>
    public YRObject3DManager(string _objectName)
    {
        // _objectName is not used; the model is provided later with setObject().
        reset();
    }


    public void setObject(GameObject _obj)
    {
        __object = _obj;

        __anims = new Dictionary<string, AnimationState>();

        // Filling stops at the first duplicate name, so animations after it are never registered.
        foreach (AnimationState __anim in __object.animation)
        {
            if(__anims.ContainsKey(__anim.name))
            {
                return;
            }

            __anims.Add(__anim.name, __anim);
        }
    }

    /// <summary>
    /// Pauses every update until play() is called
    /// </summary>
    public void pause()
    {
        __paused = true;
    }

    /// <summary>
    /// Resumes updates
    /// </summary>
    public void play()
    {
        __paused = false;
    }

    /// <summary>
    /// Reset all internal parameters
    /// </summary>
    public void reset()
    {
        __currentMove = Move.NONE;
               
        
        __paused = false;
    }

    public float getAnimProgression()
    {
        if (__currentMove != Move.NONE)
        {
            // Progress is time over end time; a zero end time gives NaN or infinity, which
            // update() checks for before applying it.
            float p = __moveTimeSinceStart / __moveEndTime;
            return p;
        }

        // -1 means no move is in progress.
        return -1;
    }

    /// <summary>
    /// Updates the object if an animation or interpolation is occuring
    /// </summary>
    /// <param name="_dt">Time in seconds since last udate</param>
    public void update(float _dt)
    {
        if (__paused)
        {
            return;
        }

        if (__currentMove != Move.NONE)
        {            
            float p = __moveTimeSinceStart / __moveEndTime;

            if (__currentMove == Move.INTERPOLATION)
            {
            }

            else if (__currentMove == Move.ANIMATION)
            {
                // The animation is driven by hand through normalizedTime rather than by Unity's
                // own clock.
                if (!float.IsNaN(p) && !float.IsInfinity(p))
                {
                    //take care of the speed
                    __anim.normalizedTime = p;
                }
            }

            if (!__paused)
            {
                __moveTimeSinceStart += _dt;
            }

            

            // An end time of -1 means the move never ends by itself.
            if (__moveEndTime != -1 && __moveTimeSinceStart >= __moveEndTime)
            {
                if (__currentMove == Move.INTERPOLATION)
                {
                    goToPose(__interpoDestPose);
                }

                // The callback is cleared and the state reset before calling it, so the callback
                // can safely start a new move without it being wiped.
                System.Action cb = __moveCb;
                __moveCb = null;

                __currentMove = Move.NONE;

                if (cb != null)
                {
                    cb();
                }
            }
        }
    }

    /// <summary>
    /// Stops the current animation
    /// </summary>
    public void stopAnim()
    {
        __object.animation.Stop();

        __currentMove = Move.NONE;

        // Stopping still calls the pending callback, so anything waiting on it also runs on an
        // interrupted move.
        System.Action cb = __moveCb;
        __moveCb = null;

        __currentMove = Move.NONE;

        if (cb != null)
        {
            cb();
        }
    }

    public void goToPose(string _poseName)
    {
    }

    public void goToPose(Hashtable _pose)
    {
    }

    public void goToCalculatedPose(Hashtable pose1, System.Collections.Hashtable pose2, float _coef)
    {
    }

    public void goToCalculatedPose(Hashtable pose1, string _poseName2, float _coef)
    {
    }

    /// <summary>
    /// Test if the _name animation is currently playing
    /// </summary>
    public bool isPlaying(string _name)
    {
        if (__currentMove == Move.NONE)
        {
            return false;
        }

        // Requires __moveName to be set whenever a move is active; otherwise this throws.
        return __moveName.Equals(_name);
    }

    public Hashtable getCalculatedPose(string _poseName1, string _poseName2, float _coef)
    {
        return null;
    }

    public Hashtable getCurrentPose()
    {
        return null;
    }
    #endregion

    #region Animations

    /// <summary>
    /// Changes the current animation without interpolation between the last and the new one.
    /// </summary>
    /// <param name="_name">Name of the animation in Unity</param>
    /// <param name="_length">Length of the animation in seconds</param>
    public void playAnim(string _name, float _length, System.Action _callback = null)
    {        
        // Only logs; it never sets __currentMove, so update() does not drive an animation from
        // here.
        if (AppParams.Instance.logAnims)
        {
            Debug.Log("Try to play " + _name);
        }
    }

    public void CrossFadeAnim(string _name, float _length, System.Action _callback = null)
    {
        if (AppParams.Instance.logAnims)
        {
            Debug.Log("Looking for anim key : " + _name);
        }
    }

    public void BlendAnim(string _name, float _coef)
    {
    }

    /// <summary>
    /// Interpolates from the current pose to the final pose
    /// </summary>
    /// <param name="_poseName">name of the "end" pose</param>
    /// <param name="_length">the interpolation time</param>
    public void interpoToPose(string _poseName, float _length, System.Action _callback = null)
    {
        playAnim(_poseName, _length, _callback);
    }

    /// <summary>
    /// Calculates an interpolation between two known poses and sets the model to this pose directly. No interpolation.
    /// </summary>
    /// <param name="_poseName1">First pose to interpolate from</param>
    /// <param name="_poseName2">Second pose to interpolate to</param>
    /// <param name="_coef">Position in the interpolation</param>
    public void goToCalculatedPose(string _poseName1, string _poseName2, float _coef)
    {
        // The first pose gets full weight and the second the _coef weight.
        BlendAnim(_poseName1, 1.0f);
        BlendAnim(_poseName2, _coef);
    }

    /// <summary>
    /// Calculates an interpolation between two known poses and sets the model to this pose progressivly (time given in parameter).
    /// </summary>
    /// <param name="_poseName1">First pose to interpolate from</param>
    /// <param name="_poseName2">Second pose to interpolate to</param>
    /// <param name="_coef">Position in the interpolation</param>
    /// <param name="_length">Length of the transition (in seconds)</param>
    public void interpoToCalculatedPose(string _poseName1, string _poseName2, float _coef, float _length, System.Action _callback = null)
    {
        // _length is not used; this works the same as goToCalculatedPose, then calls _callback.
        BlendAnim(_poseName1, 1.0f);
        BlendAnim(_poseName2, _coef);

        if (_callback != null)
        {
            _callback();
        }
    }

    /// <summary>
    /// Interpolates from one pose to a calculated pose (between two known poses)
    /// </summary>
    /// <param name="_poseDeb"> starting pose of the interpolation</param>
    /// <param name="_poseName1">First pose to interpolate to</param>
    /// <param name="_poseName2">Second pose to interpolate to</param>
    /// <param name="_coef">Position in the interpolation</param>
    /// <param name="_length">Length of the transition (in seconds)</param>
    public void interpoToCalculatedPoseFrom(string _poseDeb, string _poseName1, string _poseName2, float _coef, float _length, System.Action _callback = null)
    {
        // The starting pose is played, then the two target poses are blended as in
        // interpoToCalculatedPose.
        playAnim(_poseDeb,_length,_callback);
        BlendAnim(_poseName1, 1.0f);
        BlendAnim(_poseName2, _coef);
    }
    #endregion

    public System.Collections.ICollection getPosesName()
    {
        return null;
    }
}
