/*
 * Serializable data for the sound manager: groups of named events holding interchangeable clips,
 * and key-to-AudioSource emitter registrations.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class YRSoundEvent
{
    public string key = string.Empty;
    public List<AudioClip> clips = new List<AudioClip>();
}

[System.Serializable]
public class YRSoundEventGroup
{
    public string groupName;
    public List<YRSoundEvent> soundEvents = new List<YRSoundEvent>();
}

[System.Serializable]
public class YRSoundEmitter
{
    public AudioSource emitter;
    public string key = string.Empty;
}
