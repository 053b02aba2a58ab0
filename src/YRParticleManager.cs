using UnityEngine;

/// <summary>
/// Handles an instance of particle system initiated by a model object.
/// Provides an array of "multi-emitter" stuff.
/// Creation, updating, clearing + allows movements and casts
/// </summary>
public class YRParticleManager
{
    //Emitter
    protected GameObject[] __emittersTab;
    protected ParticleEmitter[] __particlesEmitters;

    protected int __nbEmitters;
    protected int __nextEmitter;

    protected float __emitterLifetime;
    /// <summary>
    /// Time since each emitter's last emission, or -1 when it is idle.
    /// </summary>
    protected float[] __currentTime;

    /// <summary>
    /// Each emitter's position along the wave, used to work out its Z each frame.
    /// </summary>
    protected float[] __emitterX;

    //Local velocity of the emitter before the last emission
    protected Vector3 speed;

    /// <summary>
    /// Constructor
    /// Creates an instance on the ParticleManager from a model game object
    /// </summary>
    /// <param name="_firstObject"> Model object of the Particlemanager</param>
    /// <param name="_nbEmitters"> Number of emitters in the structure</param>
    /// <param name="_lifetime"> Lifetime of the particles</param>
    public YRParticleManager(GameObject _firstObject, int _nbEmitters, float _lifetime)
    {
        __emitterLifetime = _lifetime;
        __nbEmitters = _nbEmitters;

        __emittersTab = new GameObject[__nbEmitters];
        __particlesEmitters = new ParticleEmitter[__nbEmitters];
        __currentTime = new float[__nbEmitters];
        __emitterX = new float[__nbEmitters];

        // A scene object named "Gerbes" must exist; otherwise parent is null and the first clone
        // throws.
        GameObject parent = GameObject.Find("Gerbes");

        for (int i = 0; i < __nbEmitters; i++)
        {
            __emittersTab[i] = (GameObject)GameObject.Instantiate(_firstObject);
            __emittersTab[i].name = _firstObject.name + "_" + i;

            __emittersTab[i].transform.parent = parent.transform;
            // Continuous emission is turned off, so particles only come from the explicit Emit
            // calls.
            __emittersTab[i].particleEmitter.emit = false;
            __particlesEmitters[i] = __emittersTab[i].GetComponent<ParticleEmitter>();
            __currentTime[i] = -1f;
        }

        // The model is hidden after being cloned so it never shows up as an extra emitter.
        _firstObject.SetActive(false);
        __nextEmitter = 0;
    }

    /// <summary>
    /// Reset all internal variables
    /// </summary>
    public void reset()
    {
        __nextEmitter = 0;
        for (int i = 0; i < __nbEmitters; i++)
        {
            __emittersTab[i].particleEmitter.emit = false;
            __currentTime[i] = -1f;
            __particlesEmitters[i].ClearParticles();
        }
    }

    /// <summary>
    /// Update method to call each frame
    /// </summary>
    /// <param name="_waveCtrl">instance of YRWaveCtrl</param>
    /// <param name="_dt">delta T in secondes since last frame</param>
    public void update(YRWaveCtrl _waveCtrl, float _dt, float _cutbackPercent = 0)
    {
        for (int i = 0; i < __nbEmitters; i++)
        {
            if (__currentTime[i] != -1)
            {
                GameObject emitter = __emittersTab[i];
                float x = emitter.transform.position.x;
                float y = emitter.transform.position.y;
                // Z is recomputed each frame from the wave's minimum X, so the spray drifts with
                // the wave rather than staying where it was emitted.
                float z = ((_waveCtrl.getMinX() - __emitterX[i] + 12) / _waveCtrl.__currentResol) * (526f / 2000f);

                if (_cutbackPercent != 0)
                {
                    if (_cutbackPercent > 0)
                    {
                        // Positive cutback values use a 50/2000 scale and negative ones 18/2000,
                        // so the push differs by turn side.
                        z += -(__emitterX[i] - _waveCtrl.getMinX()) / _waveCtrl.__currentResol * (50f / 2000f) * _cutbackPercent;
                    }
                    else
                    {
                        z += -(__emitterX[i] - _waveCtrl.getMinX()) / _waveCtrl.__currentResol * (18f / 2000f) * _cutbackPercent;
                    }
                }

                emitter.transform.position = new Vector3(x, y, z);

                __currentTime[i] += _dt;

                // Once the lifetime is reached, particles are cleared and the slot goes idle.
                if (__currentTime[i] >= __emitterLifetime)
                {
                    __particlesEmitters[i].ClearParticles();
                    emitter.particleEmitter.emit = false;
                    __currentTime[i] = -1f;
                }
            }
        }
    }

    /// <summary>
    /// Emits a new emission in the structure
    /// </summary>
    /// <param name="_realX"> RealX of the emission in the board</param>
    /// <param name="_worldCoords">World coords of the emission</param>
    /// <param name="_power">Number of particles</param>
    public int emit(float _realX, Vector3 _worldCoords, float _power, Vector3 _faceRots, float _rotY)
    {
        int index = __nextEmitter;

        __emitterX[__nextEmitter] = _realX;
        GameObject emitter = __emittersTab[__nextEmitter];

        // This overload turns emit on, but the others only activate the GameObject; disableEmitter
        // skips only idle emitters.
        emitter.particleEmitter.emit = true;
        emitter.transform.position = _worldCoords;
        emitter.transform.eulerAngles = _faceRots;

        emitter.transform.Rotate(0, _rotY, 0);

        // Power is cut to an int, so a value under 1 emits nothing.
        __particlesEmitters[__nextEmitter].Emit((int)_power);


        __currentTime[__nextEmitter] = 0;

        __nextEmitter++;
        if (__nextEmitter >= __nbEmitters)
        {
            __nextEmitter = 0;
        }

        // The index of the slot used is returned so the caller can later move or disable that
        // emitter.
        return index;
    }

    /// <summary>
    /// Emits a new emission in the structure
    /// </summary>
    /// <param name="_realX"> RealX of the emission in the board</param>
    /// <param name="_worldCoords">World coords of the emission</param>
    /// <param name="_power">Number of particles</param>
    /// <param name="_rotY">Rotation Y of the emission</param>
    public int emit(float _realX, Vector3 _worldCoords, float _power, float _rotY)
    {
        int index = __nextEmitter;

        __emitterX[__nextEmitter] = _realX;

        __emittersTab[__nextEmitter].SetActive(true);
        __emittersTab[__nextEmitter].transform.position = _worldCoords;

        __emittersTab[__nextEmitter].transform.eulerAngles = new Vector3(0, _rotY, 0);

        __particlesEmitters[__nextEmitter].Emit((int)_power);
        __currentTime[__nextEmitter] = 0;

        __nextEmitter++;
        if (__nextEmitter >= __nbEmitters)
        {
            __nextEmitter = 0;
        }

        return index;
    }

    /// <summary>
    /// Emits a new emission in the structure
    /// </summary>
    /// <param name="_realX"> RealX of the emission in the board</param>
    /// <param name="_worldCoords">World coords of the emission</param>
    /// <param name="_power">Number of particles</param>
    /// <param name="_rotY">Rotation Y of the emission</param>
    /// <param name="_speedZ">SpeedZ of the emission (forward)</param>
    public void emit(float _realX, Vector3 _worldCoords, float _power, float _rotY, float _speedZ)
    {
        __emitterX[__nextEmitter] = _realX;

        __emittersTab[__nextEmitter].SetActive(true);
        __emittersTab[__nextEmitter].transform.position = _worldCoords;

        __emittersTab[__nextEmitter].transform.eulerAngles = new Vector3(0, _rotY, 0);

        // Only the Z velocity is replaced; the X and Y values set on the prefab are kept.
        speed = __particlesEmitters[__nextEmitter].localVelocity;
        __particlesEmitters[__nextEmitter].localVelocity = new Vector3(speed.x, speed.y, _speedZ);

        __particlesEmitters[__nextEmitter].Emit((int)_power);
        __currentTime[__nextEmitter] = 0;

        __nextEmitter++;
        if (__nextEmitter >= __nbEmitters)
        {
            __nextEmitter = 0;
        }
    }

    /// <summary>
    /// Emits a new emission in the structure
    /// </summary>
    /// <param name="_realX"> RealX of the emission in the board</param>
    /// <param name="_worldCoords">World coords of the emission</param>
    /// <param name="_power">Number of particles</param>
    /// <param name="_rotY">Rotation Y of the emission</param>
    /// <param name="_speed">Speed of the emission</param>
    public void emit(float _realX, Vector3 _worldCoords, float _power, float _rotY, Vector3 _speed)
    {
        __emitterX[__nextEmitter] = _realX;

        __emittersTab[__nextEmitter].SetActive(true);
        __emittersTab[__nextEmitter].transform.position = _worldCoords;

        __emittersTab[__nextEmitter].transform.eulerAngles = new Vector3(0, _rotY, 0);

        speed = __particlesEmitters[__nextEmitter].localVelocity;
        // The whole velocity is replaced, and it stays on this slot for its later uses until it is
        // overwritten.
        __particlesEmitters[__nextEmitter].localVelocity = _speed;

        __particlesEmitters[__nextEmitter].Emit((int)_power);
        __currentTime[__nextEmitter] = 0;

        __nextEmitter++;
        if (__nextEmitter >= __nbEmitters)
        {
            __nextEmitter = 0;
        }
    }

    /// <summary>
    /// Translate an emitter to _position
    /// </summary>
    /// <param name="_index"> Index of the emitter to translate</param>
    /// <param name="_position">The new position of the emitter</param>
    public void translateEmitter(int _index, Vector3 _position)
    {
        // _index is not bounds-checked; it must lie between 0 and __nbEmitters-1.
        __emittersTab[_index].transform.position = _position;
    }

    /// <summary>
    /// Returns the position of an emitter
    /// </summary>
    /// <param name="_index"> Index of the emitter</param>
    public Vector3 getEmitterPosition(int _index)
    {

        Vector3 pos = __emittersTab[_index].transform.position;
        // Returns the stored wave X, with the world Y and X converted to meters placed in the y
        // and z slots.
        return new Vector3(__emitterX[_index], pos.y * YRWaveDisplay.WORLD_TO_METERS, pos.x * YRWaveDisplay.WORLD_TO_METERS);
    }

    /// <summary>
    /// Disables an emitter
    /// </summary>
    /// <param name="_index"> Index of the emitter to disable</param>
    public void disableEmitter(int _index)
    {
        // Idle slots (emit flag off and no emission running) are left alone.
        if (!__emittersTab[_index].particleEmitter.emit && __currentTime[_index] == -1f)
        {
            return;
        }

        __emittersTab[_index].particleEmitter.emit = false;
        __currentTime[_index] = -1f;
        __particlesEmitters[_index].ClearParticles();
    }

    /// <summary>
    /// Returns the number of emitters
    /// </summary>
    public int getNbEmitters()
    {
        return __nbEmitters;
    }

}
