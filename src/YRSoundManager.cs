/*
 * Runs audio as a persistent singleton that tracks audio listeners, keeps AudioSource emitters
 * looked up by string key, and holds named groups of sound events whose clips are picked at
 * random. Callers resolve a clip with GetEvent. They then play it either on a registered emitter
 * or on a one-shot GameObject, placed at a position or under a parent, that is destroyed after the
 * clip's length. Every static method goes through Instance, which creates the manager when it is
 * first needed. A static main-audio flag mutes sources when they are created or played, and
 * EnableMainAudio and DisableMainAudio toggle mute on the registered emitters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YRSoundManager : MonoBehaviour
{
    private static YRSoundManager mInstance;

    /// <summary>
    /// -1 means no listener has been chosen yet; GetCurrentListener moves it to 0 once any listener
    /// is registered.
    /// </summary>
    public int currentListener = -1;
    public List<AudioListener> listeners = new List<AudioListener>();

    public List<YRSoundEventGroup> soundGroups = new List<YRSoundEventGroup>();
    public List<YRSoundEmitter> soundEmitters = new List<YRSoundEmitter>();

    /// <summary>
    /// Resolves the singleton in order: an existing YRSoundManager in the scene, otherwise a
    /// GameObject named after the type, otherwise a new empty GameObject with that name. In the
    /// last two cases the component is added there and cached.
    /// </summary>
    public static YRSoundManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = (YRSoundManager)FindObjectOfType(typeof(YRSoundManager));

                if (mInstance == null)
                {
                    string classname = typeof(YRSoundManager).ToString();
                    GameObject fsm_gameobject = GameObject.Find(classname);

                    if (fsm_gameobject == null)
                    {
                        fsm_gameobject = new GameObject();
                        fsm_gameobject.name = classname;
                    }

                    mInstance = fsm_gameobject.AddComponent<YRSoundManager>();
                }
            }
            return mInstance;
        }
    }

    #region Unity events

    /// <summary>
    /// A duplicate manager destroys its whole GameObject so only the cached instance survives. The
    /// kept one is marked DontDestroyOnLoad, so emitters parented under it persist across scene
    /// loads as well.
    /// </summary>
    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    #endregion

    #region Listener Management

    /// <summary>
    /// Falls back to an AudioListener on the manager's own GameObject when the index is out of
    /// range. For example, currentListener 3 with two registered listeners takes the fallback,
    /// which is null if the manager has no such component.
    /// </summary>
    public static AudioListener GetCurrentListener()
    {
        if (Instance.currentListener < 0 && Instance.listeners.Count > 0) Instance.currentListener = 0;
        if (Instance.currentListener > -1 && Instance.listeners.Count > 0 && Instance.listeners.Count > Instance.currentListener) return Instance.listeners[Instance.currentListener];
        return Instance.GetComponent<AudioListener>();
    }

    public static AudioListener CreateListener(Transform _parent)
    {
        AudioListener listener;

        GameObject obj = new GameObject("Sound_Listener");
        listener = obj.AddComponent<AudioListener>();
        obj.transform.parent = _parent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        obj.transform.localScale = Vector3.one;

        Instance.listeners.Add(listener);

        return listener;
    }

    /// <summary>
    /// Returns an already registered listener, otherwise registers an AudioListener the object
    /// already has, otherwise adds one, so repeated calls for the same holder add no duplicate
    /// entries.
    /// </summary>
    public static AudioListener CreateListener(GameObject _holder)
    {
        AudioListener listener = null;

        foreach (AudioListener l in Instance.listeners)
        {
            if (l.gameObject == _holder)
            {
                listener = l;
                return listener;
            }
        }

        if (_holder.GetComponent<AudioListener>() != null)
        {
            listener = _holder.GetComponent<AudioListener>();
            Instance.listeners.Add(listener);

            return listener;
        }

        listener = _holder.AddComponent<AudioListener>();
        Instance.listeners.Add(listener);

        return listener;
    }

    #endregion

    #region Emitter Management

    /// <summary>
    /// CreateEmitter returns the existing source for a known key, so this also re-parents an
    /// emitter that already exists rather than creating a new one.
    /// </summary>
    public static AudioSource CreateEmitter(string _key, Transform _parent)
    {
        AudioSource source = CreateEmitter(_key);

        if (source != null)
        {
            source.transform.parent = _parent;
            source.transform.localPosition = Vector3.zero;
            source.transform.localRotation = Quaternion.Euler(Vector3.zero);
            source.transform.localScale = Vector3.zero;
        }

        return source;
    }

    public static AudioSource CreateEmitter(string _key, Vector3 _globalPos)
    {
        AudioSource source = CreateEmitter(_key);

        if (source != null)
        {
            source.transform.position = _globalPos;
        }

        return source;
    }

    /// <summary>
    /// The key lookup comes first, so a key already in use returns its existing source and _emitter
    /// is ignored. A supplied _emitter is registered as it is, without re-parenting or muting.
    /// Otherwise the Emitter prefab is instantiated from Resources, placed under the manager so it
    /// persists with it, named after the key, and muted while main audio is off. If the prefab has
    /// no AudioSource, its instance is destroyed and null is returned.
    /// </summary>
    public static AudioSource CreateEmitter(string _key, AudioSource _emitter = null)
    {
        AudioSource source = GetEmitter(_key);

        if (source != null)
        {
            return source;
        }

        if (_emitter != null)
        {
            YRSoundEmitter newEmitter = new YRSoundEmitter();
            newEmitter.key = _key;
            newEmitter.emitter = _emitter;

            Instance.soundEmitters.Add(newEmitter);
            return _emitter;
        }

        GameObject obj = Instantiate(Resources.Load("Sounds/SoundsPrefabs/Emitter")) as GameObject;
        source = obj.GetComponent<AudioSource>();
        if (source == null)
        {
            DestroyImmediate(obj);
        }
        else
        {
            obj.transform.parent = Instance.transform;
            obj.name = _key;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            obj.transform.localScale = Vector3.one;

            if (!IsMainAudioEnabled()) source.mute = true;

            YRSoundEmitter newEmitter = new YRSoundEmitter();

            newEmitter.key = _key;
            newEmitter.emitter = source;

            Instance.soundEmitters.Add(newEmitter);
        }

        return source;
    }

    public static AudioSource GetEmitter(string _key)
    {
        // Entries whose AudioSource has been destroyed compare equal to null under Unity's
        // overloaded check and are pruned before searching, so stale entries do not pile up. After
        // pruning, the first case-sensitive key match wins.
        Instance.soundEmitters.RemoveAll(e => e.emitter == null);

        foreach (YRSoundEmitter e in Instance.soundEmitters)
        {
            if (e.key.Equals(_key))
            {
                return e.emitter;
            }
        }

        return null;
    }

    /// <summary>
    /// The break right after Remove is required, because continuing a foreach over a List modified
    /// during the loop throws InvalidOperationException. Only the first match is destroyed, and
    /// unknown keys are ignored.
    /// </summary>
    public static void DestroyEmitter(string _key)
    {
        foreach (YRSoundEmitter e in Instance.soundEmitters)
        {
            if (e.key.Equals(_key))
            {
                DestroyImmediate(e.emitter.gameObject);
                Instance.soundEmitters.Remove(e);
                break;
            }
        }
    }

    public static void SetEmitterPosition(string _key, Vector3 _globalPos)
    {
        AudioSource source = GetEmitter(_key);

        if (source != null)
        {
            source.transform.position = _globalPos;
        }
    }

    #endregion

    /// <summary>
    /// Returns a uniformly random clip from the first event whose group name and key both match.
    /// Random.Range with int arguments excludes the upper bound, so three clips give index 0, 1 or
    /// 2. Events with an empty key or no clips are skipped and the search continues, including into
    /// later groups with the same name.
    /// </summary>
    public static AudioClip GetEvent(string _eventGroup, string _eventKey)
    {
        foreach (YRSoundEventGroup g in Instance.soundGroups)
        {
            if (g.groupName.Equals(_eventGroup))
            {
                foreach (YRSoundEvent e in g.soundEvents)
                {
                    if (e.key != string.Empty && _eventKey.Equals(e.key))
                    {
                        if (e.clips != null && e.clips.Count > 0)
                        {
                            return e.clips[Random.Range(0, e.clips.Count)];
                        }
                    }
                }
            }
        }

        return null;
    }

    // To Emitter
    public static AudioSource PlayEvent(string _eventGroup, string _eventKey, string _emitterKey, Hashtable _parameters = null)
    {
        return PlayEvent(GetEvent(_eventGroup, _eventKey), _emitterKey, _parameters);
    }

    /// <summary>
    /// Loop, volume and pitch are reset to their defaults before the parameters are applied, so
    /// settings from an earlier call do not carry over. Priority and minDistance are not reset and
    /// keep whatever was last set. Stop cuts the previous clip before the new one is configured.
    /// </summary>
    public static AudioSource PlayEvent(AudioClip _eventClip, string _emitterKey, Hashtable _parameters = null)
    {
        AudioSource source = GetEmitter(_emitterKey);

        if (source == null || _eventClip == null)
        {
            return null;
        }

        source.clip = _eventClip;
        source.loop = false;
        source.volume = 1f;
        source.pitch = 1f;
        source.Stop();

        if (_parameters != null)
        {
            // Values are unboxed with exact casts: volume, pitch and minDistance must be boxed
            // floats, priority an int, and loop and randomStart bools. A boxed double such as 0.5
            // throws InvalidCastException.
            if (_parameters.ContainsKey("loop")) source.loop = (bool)_parameters["loop"];
            if (_parameters.ContainsKey("volume")) source.volume = (float)_parameters["volume"];
            if (_parameters.ContainsKey("pitch")) source.pitch = (float)_parameters["pitch"];
            if (_parameters.ContainsKey("priority")) source.priority = (int)_parameters["priority"];
            if (_parameters.ContainsKey("minDistance")) source.minDistance = (float)_parameters["minDistance"];
            if (_parameters.ContainsKey("randomStart") && (bool)_parameters["randomStart"])
            {
                source.time = Random.Range(0f, _eventClip.length);
            }
            // The callback fires after the clip's nominal length in seconds, whatever the pitch,
            // looping or random start offset, and whether or not the source actually plays below.
            if (_parameters.ContainsKey("callback")) Instance.CreateCallback(_eventClip.length, (System.Action)_parameters["callback"]);
        }

        // Mute is only set here, never cleared; a registered emitter is unmuted only by
        // EnableMainAudio.
        if (!IsMainAudioEnabled()) source.mute = true;
        // When the ambiance/music setting is off or no GameManager exists, the source is still
        // configured and returned but not started.
        if (source.enabled && GameManager.Instance != null && GameManager.Instance.AmbianceAndMusicActivated) source.Play();

        return source;
    }

    // As new Emitter
    public static AudioSource PlayEvent(string _eventGroup, string _eventKey, Vector3 _position, Hashtable _parameters = null)
    {
        return PlayEvent(GetEvent(_eventGroup, _eventKey), _position, _parameters);
    }

    /// <summary>
    /// The one-shot source is not added to soundEmitters, so MuteAll and UnmuteAll never reach it
    /// and its mute state is fixed when it is created.
    /// </summary>
    public static AudioSource PlayEvent(AudioClip _eventClip, Vector3 _position, Hashtable _parameters = null)
    {
        GameObject gameObject = new GameObject("Audio: " + _eventClip.name);
        gameObject.transform.position = _position;
        AudioSource source = gameObject.AddComponent<AudioSource>();

        source.playOnAwake = false;
        source.clip = _eventClip;
        source.volume = 1f;
        source.pitch = 1f;

        if (_parameters != null)
        {
            if (_parameters.ContainsKey("loop")) source.loop = (bool)_parameters["loop"];
            if (_parameters.ContainsKey("volume")) source.volume = (float)_parameters["volume"];
            if (_parameters.ContainsKey("pitch")) source.pitch = (float)_parameters["pitch"];
            if (_parameters.ContainsKey("priority")) source.priority = (int)_parameters["priority"];
            if (_parameters.ContainsKey("minDistance")) source.minDistance = (float)_parameters["minDistance"];
            if (_parameters.ContainsKey("randomStart") && (bool)_parameters["randomStart"])
            {
                source.time = Random.Range(0f, _eventClip.length);
            }
            if (_parameters.ContainsKey("callback")) Instance.CreateCallback(_eventClip.length, (System.Action)_parameters["callback"]);
        }

        if (!IsMainAudioEnabled()) source.mute = true;
        if (source.enabled && GameManager.Instance != null && GameManager.Instance.AmbianceAndMusicActivated) source.Play();

        // Removing the object after one clip length also ends a looping request at that point.
        Destroy(gameObject, _eventClip.length);

        return source;
    }

    // As new Emitter with Parent
    public static AudioSource PlayEvent(string _eventGroup, string _eventKey, Transform _parent, Hashtable _parameters = null)
    {
        AudioClip clip = GetEvent(_eventGroup, _eventKey);
        if (clip == null) return null;
        return PlayEvent(clip, _parent, _parameters);
    }

    public static AudioSource PlayEvent(AudioClip _eventClip, Transform _parent, Hashtable _parameters = null)
    {
        GameObject gameObject = new GameObject("Audio: " + _eventClip.name);
        gameObject.transform.parent = _parent;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        gameObject.transform.localScale = Vector3.one;
        AudioSource source = gameObject.AddComponent<AudioSource>();

        source.playOnAwake = false;
        source.clip = _eventClip;
        source.volume = 1f;
        source.pitch = 1f;

        if (_parameters != null)
        {
            if (_parameters.ContainsKey("loop")) source.loop = (bool)_parameters["loop"];
            if (_parameters.ContainsKey("volume")) source.volume = (float)_parameters["volume"];
            if (_parameters.ContainsKey("pitch")) source.pitch = (float)_parameters["pitch"];
            if (_parameters.ContainsKey("priority")) source.priority = (int)_parameters["priority"];
            if (_parameters.ContainsKey("minDistance")) source.minDistance = (float)_parameters["minDistance"];
            if (_parameters.ContainsKey("randomStart") && (bool)_parameters["randomStart"])
            {
                source.time = Random.Range(0f, _eventClip.length);
            }
            if (_parameters.ContainsKey("callback")) Instance.CreateCallback(_eventClip.length, (System.Action)_parameters["callback"]);
        }

        if (!IsMainAudioEnabled()) source.mute = true;
        if (source.enabled && GameManager.Instance != null && GameManager.Instance.AmbianceAndMusicActivated) source.Play();

        Destroy(gameObject, _eventClip.length);

        return source;
    }

    // Callback
    public void CreateCallback(float _time, System.Action _callback)
    {
        StartCoroutine(DelayedCallback(_time, _callback));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so Time.timeScale stretches or shortens the delay. The
    /// callback never runs if the manager's GameObject is deactivated or destroyed first, because
    /// that stops its coroutines.
    /// </summary>
    IEnumerator DelayedCallback(float _time, System.Action _callback)
    {
        yield return new WaitForSeconds(_time);
        _callback();
    }

    // Mute/Unmute one or several sources this manager is handling directly
    void MuteAll()
    {
        foreach(YRSoundEmitter emitter in soundEmitters)
        {
            if (emitter.emitter != null) emitter.emitter.mute = true;
        }
    }
    void UnmuteAll()
    {
        foreach (YRSoundEmitter emitter in soundEmitters)
        {
            if (emitter.emitter != null) emitter.emitter.mute = false;
        }
    }

    /// <summary>
    /// Static, so the flag outlives any single manager; sources created or played later read it
    /// through IsMainAudioEnabled.
    /// </summary>
    static bool mainSoundEnabled = true;
    public static void EnableMainAudio()
    {
        mainSoundEnabled = true;
        Instance.UnmuteAll();
    }
    public static void DisableMainAudio()
    {
        mainSoundEnabled = false;
        Instance.MuteAll();
    }
    public static bool IsMainAudioEnabled()
    {
        return mainSoundEnabled;
    }
}
