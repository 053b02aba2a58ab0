using UnityEngine;

/// <summary>
/// Handles a ParticleManager for the board's RotY emissions
/// </summary>
public class YRGerbesManager
{
    protected YRParticleManager __particleManager;

    //True during the "emitting time"
    protected bool __emit;
    protected float __currentPower;

    //Time since the last update / ajout d'emitter
    protected float __currentDt;
    protected static float DT_ADD_EMITTER = 0.05f;

    /// <summary>
    /// These fields are static, so each constructor call overwrites the speeds of every
    /// YRGerbesManager instance.
    /// </summary>
    protected static float SPEED_X = 0;
    protected static float SPEED_Y = 2.5f;
    protected static float SPEED_Z = -4;

    protected float __tMaxEmission;
    protected float __tDebEmission;
    protected float __tFinEmission;
    protected float __totalTime;

    /// <summary>
    /// Constructor of YRGerbesManager
    /// </summary>
    /// <param name="_firstObject"> GameObject the emitters will be based on</param>
    /// <param name="_nbEmitters"> Number of emitters</param>
    /// <param name="_lifetime"> Lifetime in seconds of the particles</param>
    public YRGerbesManager(GameObject _firstObject, int _nbEmitters, float _lifetime, float _speedX, float _speedY, float _speedZ)
    {

        __particleManager = new YRParticleManager(_firstObject, _nbEmitters, _lifetime);

        __emit = false;
        SPEED_X = _speedX;
        SPEED_Y = _speedY;
        SPEED_Z = _speedZ;


    }

    /// <summary>
    /// Reset all internal attributes
    /// </summary>
    public void reset()
    {
        __particleManager.reset();
        __emit = false;
    }
    
    public void update(YRRiderCtrl _rider, YRWaveCtrl _waveCtrl, float _dt)
    {

        if (__emit)
        {
            // Same boundary counting as the cutback spray: at most one emission per frame, once
            // every 0.05 s of accumulated time.
            int previousAdd = (int)(__currentDt / DT_ADD_EMITTER);
            __currentDt += _dt;
            int newAdd = (int)(__currentDt / DT_ADD_EMITTER);

            if (__currentDt <= __totalTime)
            {
                if (newAdd != previousAdd)
                {
                    float power = __currentPower;

                    float coef;

                    //Relative time of the emission
                    float p = __currentDt / __totalTime;
                    // Power rises linearly from __tDebEmission up to __tMaxEmission, then falls
                    // back to 0 at __tFinEmission; outside that window nothing is emitted.
                    if (p >= __tDebEmission && p <= __tFinEmission)
                    {
                        if (p > __tMaxEmission)
                        {
                            coef = 1 - (p - __tMaxEmission) / (__tFinEmission - __tMaxEmission);
                        }
                        else
                        {
                            coef = (p - __tDebEmission) / (__tMaxEmission - __tDebEmission);
                        }

                        //Power of the emissions
                        power *= coef;

                        // Emission angle is the rider angle plus the socle rotation and offset,
                        // wrapped by % 360, which keeps the sign of a negative sum.
                        float rotY = ((_rider.y + _rider.getRotYSocle() + _rider.getOffsetSocle()) % 360);

                        Vector3 speed = new Vector3(SPEED_X * coef, SPEED_Y * coef, SPEED_Z * coef);

                        __particleManager.emit(_rider.x, _rider.getWorldPosition(), power, rotY, speed);
                    }
                }
            }
            else
            {
                //the emissions ended
                stop();
            }
        }
        // Runs even when not emitting, so emitted particles keep tracking the wave until they
        // expire.
        __particleManager.update(_waveCtrl, _dt, _rider.getCutbackCoef());
    }

    /// <summary>
    /// Starts the emissions
    /// </summary>
    /// <param name="_tDeb"> Relative time [0,1] when the emissions starts </param>
    /// <param name="_tFin"> Relative time [0,1] when the emissions ends </param>
    /// <param name="_power">Maximum number of particles of the emissions</param>
    /// <param name="_totalTime"> Time in seconds of the total emission</param>
    public void start(float _tDeb, float _tFin, float _power, float _totalTime)
    {
        __emit = true;
        __tDebEmission = _tDeb;
        __tFinEmission = _tFin;
        // The peak is half the window's width, not its midpoint: for tDeb 0.2 and tFin 0.8 it is
        // 0.3, not 0.5.
        __tMaxEmission = (_tFin - _tDeb) * 0.5f;
        __currentPower = _power;
        __currentDt = 0;
        // A zero _totalTime makes the relative time below a division by zero.
        __totalTime = _totalTime;
    }

    /// <summary>
    /// Stops the emissions
    /// </summary>
    public void stop()
    {
        __emit = false;
    }
}
