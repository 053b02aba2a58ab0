/*
 * Named set of voice events, selected by packageName.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class YRVoiceOverEventPackage
{
    public string packageName;
    public List<YRVoiceOverEvent> soundEvents = new List<YRVoiceOverEvent>();
}
