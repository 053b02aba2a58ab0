/*
 * Plays voice lines on a single AudioSource, drawn from event packages that Awake loads into
 * dictionaries keyed by name. PlayEvent filters each request by probability and by a per-wave
 * occurrence cap. It then starts the line at once, cuts the current line for a higher-priority
 * one, or holds it as the single queued event. The caller must tick update with a delta time;
 * update drops the queued event after EVENT_QUEUE_LIFETIME and starts it once the emitter falls
 * silent. Clip choice favours the least-played clip, and reset clears those counts and the queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRVoiceOverManager : MonoBehaviour
{
    protected AudioSource __emitter;
    /// <summary>
    /// Set whenever a line is started, even if the sound-effects setting kept the source silent;
    /// update checks for the end of a line only while this is true.
    /// </summary>
    protected bool __isEmitterPlaying = false;
    protected YRVoiceOverEvent __playingEvent;
    protected YRVoiceOverEvent __nextEventToPlay;

    /// <summary>
    /// Assigned only in Awake, and every static method dereferences it, so none of them may be
    /// called before this component has woken.
    /// </summary>
    protected static YRVoiceOverManager Instance;

    public List<YRVoiceOverEventPackage> voiceOverPackages = new List<YRVoiceOverEventPackage>();

    protected Dictionary<string, Dictionary<string, YRVoiceOverEvent>> __packagesByName = new Dictionary<string, Dictionary<string, YRVoiceOverEvent>>();
    protected string __selectedPackage = "narrator";

    public float mainVolume = 0.5f;

    public float TUBE_OUT_AMAZING_MIN_SCORE = 15000;
    public float TUBE_OUT_GOOD_MIN_SCORE = 5000;
    public float MANEUVER_DONE_AMAZING_MIN_TIMING = 90;
    public float MANEUVER_DONE_GOOD_MIN_TIMING = 70;
    public float FALL_MANEUVER_TIMING_DUMB = 50;
    public float WAVE_SPEED_MIN_PERCENT = 0.9f;
    public float WAVE_STALL_MIN_TIME = 1f;
    public float TUBE_DEEP_MIN = 0.6f;
    public float TUBE_SUPER_DEEP_MIN = 0.8f;
    public float WAVE_BIG_MIN_SIZE = 3.5f;
    public float WAVE_HUGE_MIN_SIZE = 5f;
    /// <summary>
    /// Seconds left before the queued event is dropped; restarted each time an event is queued.
    /// </summary>
    protected float __nextEventLifetime;
    public float EVENT_QUEUE_LIFETIME = 1f;

    public float CUT_THRESOLD_IN_SECOND = 0.2f;

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a duplicate package name, or on a duplicate event
    /// key within one package.
    /// </summary>
    void Awake()
    {
        __packagesByName.Clear();
        foreach (YRVoiceOverEventPackage package in voiceOverPackages)
        {
            Dictionary<string, YRVoiceOverEvent> events = new Dictionary<string, YRVoiceOverEvent>();
            foreach (YRVoiceOverEvent @event in package.soundEvents)
            {
                events.Add(@event.key, @event);
            }

            __packagesByName.Add(package.packageName, events);
        }

        __emitter = GetComponent<AudioSource>();

        Instance = this;
    }

    public static void SelectPackage(string _nomPackage)
    {
        Instance.__selectedPackage = _nomPackage;
    }

    public static void PlayEvent(string _nomEvent)
    {
        AudioSource emitter = Instance.__emitter;

        if (Instance.__selectedPackage != System.String.Empty)
        {
            // The indexer throws KeyNotFoundException if the selected package was not loaded in
            // Awake.
            Dictionary<string, YRVoiceOverEvent> package = Instance.__packagesByName[Instance.__selectedPackage];

            if (package.ContainsKey(_nomEvent) && package[_nomEvent] != null)
            {
                bool bPlaySound = false;

                // Passes with chance playProbability: the roll is uniform over 0 to 1/p and only
                // values below 1 pass. For example, p = 0.25 rolls over 0 to 4 and passes about
                // one time in four.
                float fRandNum = Random.Range(0.0f, 1.0f / package[_nomEvent].playProbability);

                if (fRandNum < 1.0f)
                {
                    // Counts plays across all clips of the event since the last reset. With a cap
                    // of 2 and two clips played once each, the sum 2 is not below 2, so the event
                    // is skipped.
                    int nbOccurences = 0;
                    foreach (VoiceOverClip clip in package[_nomEvent].clips)
                    {
                        nbOccurences += clip.getOccurences();
                    }

                    if (package[_nomEvent].nbMaxOccurencesPerWave == -1 || nbOccurences < package[_nomEvent].nbMaxOccurencesPerWave)
                    {
                        if (emitter.isPlaying)
                        {
                            // on cut si la priorité de l'event que l'on veut play est superieure a l'event qu'on est en train de jouer et si on n'est pas presque juste au bout de l'audio
                            if (package[_nomEvent].priority > Instance.__playingEvent.priority && emitter.time < emitter.clip.length - Instance.CUT_THRESOLD_IN_SECOND)
                            {
                                // With the 0.2 s threshold and a 3 s line already at 2.9 s, 2.9 is
                                // not below 2.8, so even a higher-priority event goes to the queue
                                // branch instead.
                                bPlaySound = true;

								if (AppParams.Instance.logSounds)
									Debug.Log(">>>>>>> EVENT CUT : " + package[_nomEvent].key);
                            }
                            else
                            {
                                // Only one event can wait. A new request replaces it when its
                                // priority is equal or higher, which also restarts the lifetime; a
                                // lower-priority request is dropped.
                                bool canBeQueued = false;
                                if (Instance.__nextEventToPlay != null)
                                {
                                    if (package[_nomEvent].priority >= Instance.__nextEventToPlay.priority)
                                    {
                                        canBeQueued = true;
                                    }
                                }
                                else
                                {
                                    canBeQueued = true;
                                }

                                if (canBeQueued)
                                {
                                    Instance.__nextEventToPlay = package[_nomEvent];
                                    Instance.__nextEventLifetime = Instance.EVENT_QUEUE_LIFETIME;

									if (AppParams.Instance.logSounds)
									Debug.Log(">>>>>>>  EVENT QUEUED : " + Instance.__nextEventToPlay.key);
                                }
                            }
                        }
                        else
                        {
                            bPlaySound = true;
                        }
                    }
                    else
                    {
						if(AppParams.Instance.logSounds)
                        Debug.Log(">>> EVENT NOT PLAYED : NB OCCURENCES " );

                        bPlaySound = false;
                    }
                }
                else
                {
					if (AppParams.Instance.logSounds)
                    Debug.Log(">>> EVENT NOT PLAYED : PROBABILITY ");
 

                    bPlaySound = false;
                }

                // Keeps the clips with the fewest plays: counts 2, 1 and 1 leave the two clips at
                // 1 as candidates. The first candidate after ContainersTool.Shuffle is played and
                // its count incremented, and update repeats this choice for queued events.
                if (bPlaySound)
                {
                    List<VoiceOverClip> clips = package[_nomEvent].clips;
                    
                    List<VoiceOverClip> sameOccurenceClips = new List<VoiceOverClip>();
                    int minOccurences = int.MaxValue;

                    foreach (VoiceOverClip clip in clips)
                    {
                        if (clip.getOccurences() < minOccurences)
                        {
                            sameOccurenceClips.Clear();
                            sameOccurenceClips.Add(clip);
                            minOccurences = clip.getOccurences();
                        }
                        else if (clip.getOccurences() == minOccurences)
                        {
                            sameOccurenceClips.Add(clip);
                        }
                    }

                    ContainersTool.Shuffle(sameOccurenceClips);

                    VoiceOverClip newClip = sameOccurenceClips[0];
                    newClip.incrementOccurences();

                    emitter.clip = newClip.audioClip;
                    emitter.loop = false;
                    emitter.volume = Instance.mainVolume;

					// Only the Play call depends on the sound-effects setting; the occurrence
					// count and playing event are updated anyway, so a silenced line still counts
					// toward the cap.
					if (GameManager.Instance != null && GameManager.Instance.SoundEffectsActivated)
                    	emitter.Play();

                    Instance.__isEmitterPlaying = true;
                    Instance.__playingEvent = package[_nomEvent];
                }
            }
            else
            {
				Debug.LogError("[VOICE OVER MANAGER] - L'event n'existe pas pour le package sélectionné !");
            }
        }
        else
        {
			Debug.LogError("[VOICE OVER MANAGER] - Le package n'a pas été défini");
        }
    }

    public static YRVoiceOverManager GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Clears the queue and every clip's play count in all packages, which restarts the per-wave
    /// caps, then stops the line. Once the source reports it is not playing, update clears
    /// __isEmitterPlaying because nothing is queued.
    /// </summary>
    public void reset()
    {
        __nextEventLifetime = 0f;
        __nextEventToPlay = null;
        foreach (YRVoiceOverEventPackage package in Instance.voiceOverPackages)
        {
            foreach (YRVoiceOverEvent voiceOverEvent in package.soundEvents)
            {
                foreach (VoiceOverClip clip in voiceOverEvent.clips)
                {
                    clip.resetOccurences();
                }
            }
        }

        __emitter.Stop();
    }

    public void stopPlaying()
    {
        __emitter.Stop();
    }

    /// <summary>
    /// Must be driven by the caller; it is not Unity's Update. The queue timer runs down first, so
    /// an event left waiting past EVENT_QUEUE_LIFETIME is dropped before it can start. Volume is
    /// reapplied on each tick, so mainVolume changes affect the current line.
    /// </summary>
    public void update(float _deltaTime)
    {
        if (__nextEventToPlay != null)
        {
            __nextEventLifetime -= _deltaTime;

            if (__nextEventLifetime <= 0)
            {
                __nextEventLifetime = 0;
                __nextEventToPlay = null;
            }
        }

        if (__isEmitterPlaying)
        {
            __emitter.volume = Instance.mainVolume;

            // A queued event starts only after the current line ends; with nothing queued, the
            // manager returns to idle.
            if (!__emitter.isPlaying)
            {
                if (__nextEventToPlay != null)
                {
                    List<VoiceOverClip> clips = __nextEventToPlay.clips;
                    List<VoiceOverClip> sameOccurenceClips = new List<VoiceOverClip>();

                    int minOccurences = int.MaxValue;

                    foreach (VoiceOverClip clip in clips)
                    {
                        if (clip.getOccurences() < minOccurences)
                        {
                            sameOccurenceClips.Clear();
                            sameOccurenceClips.Add(clip);
                            minOccurences = clip.getOccurences();
                        }
                        else if (clip.getOccurences() == minOccurences)
                        {
                            sameOccurenceClips.Add(clip);
                        }
                    }

                    ContainersTool.Shuffle(sameOccurenceClips);

                    VoiceOverClip newClip = sameOccurenceClips[0];
                    newClip.incrementOccurences();

                    __emitter.clip = newClip.audioClip;
                    __emitter.loop = false;
                    __emitter.volume = Instance.mainVolume;


                    if (GameManager.Instance != null && GameManager.Instance.SoundEffectsActivated)
                        __emitter.Play();

					if (AppParams.Instance.logSounds)
						Debug.Log(">>>>>>> PLAY EVENT QUEUED : " + Instance.__nextEventToPlay.key);

                    Instance.__isEmitterPlaying = true;
                    Instance.__playingEvent = __nextEventToPlay;
                    __nextEventLifetime = 0;
                    __nextEventToPlay = null;
                }
                else
                {
                    __isEmitterPlaying = false;
                }
            }
        }
    }

    // Mute/Unmute one or several sources this manager is handling directly
    void MuteAll()
    {
        __emitter.mute = true;
    }
    void UnmuteAll()
    {
        __emitter.mute = false;
    }

    /// <summary>
    /// PlayEvent does not read this flag; silencing works only through the emitter mute set by
    /// MuteAll.
    /// </summary>
    static bool voiceOverEnabled = true;
    public static void EnableVoiceAudio()
    {
        Instance.UnmuteAll();
        voiceOverEnabled = true;
    }
    public static void DisableVoiceAudio()
    {
        Instance.MuteAll();
        voiceOverEnabled = false;
    }
    public static bool IsVoiceAudioEnabled()
    {
        return voiceOverEnabled;
    }
}
