using UnityEngine;

/// <summary>
/// Handles an instance of the god ray structure
/// Creation, updating, clearing...
/// Duplicates a "model" object in order to create an emitter based on the model
/// </summary>
public class YRLightParticleManager
{
    //Emitter (the main structure of the god ray)
    protected GameObject __emitterGO;
    /// <summary>
    /// Uses Unity's legacy ParticleEmitter component.
    /// </summary>
    protected ParticleEmitter __particlesEmitter;

    protected int __nbEmitters;
    protected int __nextEmitter;

    protected float __emitterLifetime;
    protected float __currentTime;

    protected float __emitterX;

    //Local velocity of the emitter before the last emission
    protected Vector3 speed;

    /// <summary>
    /// Constructor
    /// Creates an instance on the LightParticle structure from a model game object
    /// </summary>
    /// <param name="_modelObject"> Model object of the LightParticle structure</param>
    /// <param name="_nbEmitters"> Number of emitters in the structure</param>
    /// <param name="_lifetime"> Lifetime of the particles</param>
    public YRLightParticleManager(GameObject _modelObject, int _nbEmitters, float _lifetime)
    {
        __emitterLifetime = _lifetime;
        __nbEmitters = _nbEmitters;

        GameObject parent = GameObject.Find("LightParticles");


        __emitterGO = (GameObject)GameObject.Instantiate(_modelObject);
        __emitterGO.name = "light_" + _modelObject.name;

        __emitterGO.transform.parent = parent.transform;

        __particlesEmitter = __emitterGO.GetComponent<ParticleEmitter>();
        // -1 marks the emitter as idle; update() skips it until the next emit.
        __currentTime = -1f;

        // The model is deactivated after cloning so only the clone shows in the scene.
        _modelObject.SetActive(false);
        __nextEmitter = 0;
    }

    /// <summary>
    /// Reset all internal variables
    /// </summary>
    public void reset()
    {
        __nextEmitter = 0;
        // The loop body does not use i, so each pass resets the same single emitter.
        for (int i = 0; i < __nbEmitters; i++)
        {
            __particlesEmitter.emit = false;
            __currentTime = -1f;
            __particlesEmitter.ClearParticles();
        }
    }

    /// <summary>
    /// Update method to call each frame
    /// </summary>
    /// <param name="_waveCtrl">instance of YRWaveCtrl</param>
    /// <param name="_dt">delta T in secondes since last frame</param>
    public void update(YRWaveCtrl _waveCtrl, float _dt, float _cutbackPercent = 0)
    {
        if (__nbEmitters > 0)
        {
            if (__currentTime != -1)
            {
                float x = __emitterGO.transform.position.x;
                float y = __emitterGO.transform.position.y;
                // Z is derived from the emitter's wave X relative to the wave's minimum X, divided
                // by the current resolution; it only depends on the emitter's X, not on its
                // earlier Z.
                float z = ((_waveCtrl.getMinX() - __emitterX + 12) / _waveCtrl.__currentResol) * (526f / 2000f);

                if (_cutbackPercent != 0)
                {
                    // Positive and negative cutback values use different scales, 50/2000 and
                    // 18/2000, so the spray shifts unevenly depending on the turn side.
                    if (_cutbackPercent > 0)
                    {
                        z += -(__emitterX - _waveCtrl.getMinX()) / _waveCtrl.__currentResol * (50f / 2000f) * _cutbackPercent;
                    }
                    else
                    {
                        z += -(__emitterX - _waveCtrl.getMinX()) / _waveCtrl.__currentResol * (18f / 2000f) * _cutbackPercent;
                    }
                }

                __emitterGO.transform.position = new Vector3(x, y, z);

                __currentTime += _dt;

                // After the lifetime, particles are cleared and the emitter goes idle again.
                if (__currentTime >= __emitterLifetime)
                {
                    __particlesEmitter.ClearParticles();
                    __emitterGO.particleEmitter.emit = false;
                    __currentTime = -1f;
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
    public void emit(float _realX, Vector3 _worldCoords, float _power)
    {
        __emitterX = _realX;

        __emitterGO.transform.position = _worldCoords;

        __particlesEmitter.Emit((int)_power);
        __currentTime = 0;

        // The index cycles through 0 to __nbEmitters-1 even though only one object exists.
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
    public int emit(float _realX, Vector3 _worldCoords, float _power, Vector3 _faceRots, float _rotY)
    {
        int index = __nextEmitter;

        __emitterX = _realX;        

        __emitterGO.transform.position = _worldCoords;
        __emitterGO.transform.eulerAngles = _faceRots;

        // The extra Y rotation is applied on top of _faceRots in local space.
        __emitterGO.transform.Rotate(0, _rotY, 0);

        __particlesEmitter.Emit((int)_power);


        __currentTime = 0;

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
    public int emit(float _realX, Vector3 _worldCoords, float _power, float _rotY)
    {
        int index = __nextEmitter;

        __emitterX = _realX;

        __emitterGO.transform.position = _worldCoords;

        __emitterGO.transform.eulerAngles = new Vector3(0, _rotY, 0);

        __particlesEmitter.Emit((int)_power);
        __currentTime = 0;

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
        __emitterX = _realX;

        __emitterGO.transform.position = _worldCoords;

        __emitterGO.transform.eulerAngles = new Vector3(0, _rotY, 0);

        // The previous velocity is saved in speed, and only its Z component is replaced.
        speed = __particlesEmitter.localVelocity;
        __particlesEmitter.localVelocity = new Vector3(speed.x, speed.y, _speedZ);

        __particlesEmitter.Emit((int)_power);
        __currentTime = 0;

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
        __emitterX = _realX;

        __emitterGO.transform.position = _worldCoords;

        __emitterGO.transform.eulerAngles = new Vector3(0, _rotY, 0);

        speed = __particlesEmitter.localVelocity;
        __particlesEmitter.localVelocity = _speed;

        __particlesEmitter.Emit((int)_power);
        __currentTime = 0;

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
        // _index is not used; the single emitter always moves.
        __emitterGO.transform.position = _position;
    }

    /// <summary>
    /// Returns the position of an emitter
    /// </summary>
    /// <param name="_index"> Index of the emitter</param>
    public Vector3 getEmitterPosition(int _index)
    {

        Vector3 pos = __emitterGO.transform.position;
        // X comes from the stored wave X; the world Y and X positions are converted back to meters
        // and returned in the y and z slots.
        return new Vector3(__emitterX, pos.y * YRWaveDisplay.WORLD_TO_METERS, pos.x * YRWaveDisplay.WORLD_TO_METERS);
    }

    /// <summary>
    /// Disables an emitter
    /// </summary>
    /// <param name="_index"> Index of the emitter to disable</param>
    public void disableEmitter(int _index)
    {
        // _index is not used; the single emitter is always disabled.
        __particlesEmitter.emit = false;
        __currentTime = -1f;
        __particlesEmitter.ClearParticles();
    }

    /// <summary>
    /// Returns the number of emitters
    /// </summary>
    public int getNbEmitters()
    {
        return __nbEmitters;
    }

}
