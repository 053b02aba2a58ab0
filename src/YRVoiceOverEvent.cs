/*
 * Configures voice lines: each clip counts its own plays, and the voice-over manager uses those
 * counts for least-played selection and per-wave caps.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class VoiceOverClip
{
    protected int occurences = 0;
    public AudioClip audioClip;

    public VoiceOverClip() { }

    public int getOccurences()
    {
        return occurences;
    }

    public void incrementOccurences()
    {
        ++occurences;
    }

    public void resetOccurences()
    {
        occurences = 0;
    }
}

[System.Serializable]
public class YRVoiceOverEvent
{
    public string key = string.Empty;
    public int priority;
    /// <summary>
    /// A value of -1 means no cap on plays per wave.
    /// </summary>
    public int nbMaxOccurencesPerWave = -1;
    public float playProbability = 1;
    public List<VoiceOverClip> clips = new List<VoiceOverClip>();
}
