using UnityEngine;

/// <summary>
/// Handles a ParticleManager specificly for the cutback emissions
/// </summary>
public class YRCutbackGerbesManager
{
    //Emitter used to create emissions
    protected YRParticleManager __particleManager;
    protected float __currentPower;
    protected float __currentSpeedZ;

    //True during the "emitting time"
    protected bool __emit;

    //Time since the last update / ajout d'emitter
    protected float __currentDt;

    //Time used for the interpolation when finishing the cutback
    protected float __tInterpo;

    protected bool __finishingCutback;
    protected float __dtFinishing;

    protected static float DT_ADD_EMITTER = 0.05f;
    protected static float SPEED_Z_MAX = 2.5f;
    protected static float SPEED_Z_MIN = 0;
    protected static float POWER_MIN = 100;
    protected static float POWER_MAX = 150;


    /// <summary>
    /// Constructor of YRCutbackGerbesManager
    /// </summary>
    /// <param name="_firstObject"> GameObject the emitters will be based on</param>
    /// <param name="_nbEmitters"> Number of emitters</param>
    /// <param name="_lifetime"> Lifetime in seconds of the particles</param>
    public YRCutbackGerbesManager(GameObject _firstObject, int _nbEmitters, float _lifetime)
    {

        __particleManager = new YRParticleManager(_firstObject, _nbEmitters, _lifetime);

        __emit = false;
        __finishingCutback = false;
    }

    /// <summary>
    /// Starts the emission
    /// </summary>
    public void start()
    {
        __emit = true;
        __currentDt = 0;
        __finishingCutback = false;
    }

    /// <summary>
    /// Stops the emission
    /// </summary>
    public void stop()
    {
        __emit = false;
        __finishingCutback = false;
    }

    /// <summary>
    /// Does not stop at once: the next emissions fade out over _tInterpo seconds. It has an effect
    /// only while emission is on.
    /// </summary>
    public void stop(float _tInterpo)
    {
        __finishingCutback = true;
        __tInterpo = _tInterpo;
        __dtFinishing = 0;
    }

    /// <summary>
    /// To call each frame
    /// </summary>
    /// <param name="_rider"> instance of YRRiderCtrl</param>
    /// <param name="_waveCtrl"> instance of YRWaveCtrl</param>
    /// <param name="_dt"> delta T in seconds since last frame</param>
    public void update(YRRiderCtrl _rider, YRWaveCtrl _waveCtrl, float _dt)
    {
        if (__emit)
        {
            //At each DT_ADD_EMITTER a new emitter is created
            int previousAdd = (int)(__currentDt / DT_ADD_EMITTER);
            // Counts how many DT_ADD_EMITTER boundaries were crossed, so at most one emission
            // happens per frame even when _dt spans several intervals; with 0.05 s steps, going
            // from 0.04 to 0.11 crosses two boundaries but emits once.
            __currentDt += _dt;
            int newAdd = (int)(__currentDt / DT_ADD_EMITTER);

            if (newAdd != previousAdd)
            {
                if (!__finishingCutback)
                {
                    //Direction is used to set the Z speed and the rotY angle
                    float direction = 0;
                    if (_rider.isGoingLeft)
                    {
                        direction = 1 * YREngineController.Instance.inputManager.leftFactor;
                    }
                    else
                    {
                        direction = -1 * YREngineController.Instance.inputManager.rightFactor;
                    }

                    //Speed of the rider (> 0)
                    float currentRiderSpeed = _rider.getSpeed() / _rider.getMaxSpeed();
                    //rotY > 0 when on the right part of the wave

                    float currentY = _rider.y;

                    float rY;
                    // Folds the rider angle into a distance from 0 degrees, so 350 and 10 both
                    // give 10 before being divided by 90.
                    if (currentY >= 180)
                    {
                        rY = 360 - currentY;
                    }
                    else
                    {
                        rY = Mathf.Abs(currentY);
                    }
                    rY /= 90;

                    // Angles past 90 degrees clamp to 1, so the factor below drops to 0 and the
                    // spray uses the minimum power and speed.
                    rY = Mathf.Clamp01(rY);

                    //Now rY = 0 on the tongue and rY = 1 on the right side of the wave;
                    rY = 1 - rY;

                    // Both terms lie in [0,1] only while getSpeed never exceeds getMaxSpeed; a 0.5
                    // speed ratio with rY 0.5 gives a factor of 0.25, so power is 112.5.
                    float currentFactor = rY * currentRiderSpeed;

                    __currentPower = Mathf.Lerp(POWER_MIN, POWER_MAX, currentFactor);
                    // The Z speed sign follows the turn direction, and its size is scaled by the
                    // left or right input factor.
                    __currentSpeedZ = -1 * direction * Mathf.Lerp(SPEED_Z_MIN, SPEED_Z_MAX, currentFactor);

                    float rotY = _rider.y;

                    __particleManager.emit(_rider.x, _rider.getWorldPosition(), __currentPower, rotY, __currentSpeedZ);

                }
                else
                {
                    // The fade-out keeps the last power and speed from the cutback and scales them
                    // down linearly; with a 0.5 s interpolation, 0.25 s in gives half of each.
                    if (__dtFinishing < __tInterpo)
                    {
                        float p = 1 - (__dtFinishing / __tInterpo);

                        float rotY = _rider.y;
                        __particleManager.emit(_rider.x, _rider.getWorldPosition(), __currentPower * p, rotY, __currentSpeedZ * p);

                        // Only the time at which an emission happens is added, so the fade lasts
                        // about as many emission steps as fit in _tInterpo, not that much real
                        // time.
                        __dtFinishing += _dt;
                    }
                    else
                    {
                        // Once the fade is over, emission stops entirely, and start() is needed to
                        // restart it.
                        stop();
                    }
                }
            }
        }
        // Runs even when not emitting, so particles already emitted keep following the wave and
        // expire after their lifetime.
        __particleManager.update(_waveCtrl, _dt,_rider.getCutbackCoef());
    }

    /// <summary>
    /// Reset all internal attributes
    /// </summary>
    public void reset()
    {
        __particleManager.reset();
        __emit = false;
        __finishingCutback = false;
        __dtFinishing = 0.0f;
    }

}
