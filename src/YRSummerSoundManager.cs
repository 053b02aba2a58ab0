/*
 * Provides inspector-editable playback settings, which toHashtable turns into the parameter table
 * that YRSoundManager.PlayEvent reads, and pairs a playing source with a volume.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class YRSummerSoundEventInfos
{
    public string name;
    public float volume = 1f;
    public int priority = 120;
    public float pitch = 1f;
    public float minDistance = 1f;
    public bool loop = false;
    public bool randomStart = false;

    #region Custom Methods

    /// <summary>
    /// Boxes each field with its own type (float, int or bool) so the exact casts in PlayEvent
    /// succeed; no callback entry is added.
    /// </summary>
    public Hashtable toHashtable()
    {
        Hashtable h = new Hashtable();

        h.Add("volume", volume);
        h.Add("priority", priority);
        h.Add("pitch", pitch);
        h.Add("minDistance", minDistance);
        h.Add("loop", loop);
        h.Add("randomStart", randomStart);

        return h;
    }

    #endregion
}

public class YRPlayingEmitter
{
    public AudioSource emitter;
    public float volume;

    public YRPlayingEmitter(AudioSource _emitter, float _volume)
    {
        emitter = _emitter;
        volume = _volume;
    }
}
