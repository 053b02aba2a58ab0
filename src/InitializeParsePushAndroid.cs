/*
 * Unity component that exposes two Parse credential strings as public fields.
 */
using UnityEngine;

public class InitializeParsePushAndroid : MonoBehaviour
{
    public string ParseAppID;
    public string ParseClientKey;

    void StartO()
    {
    }
}
