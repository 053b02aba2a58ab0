/*
 * Starts loading the world map scene in the background when the object starts.
 */
using UnityEngine;

public class LoadSceneOnAwake : MonoBehaviour
{   
    void Start()
    {
        Singleton<BackgroundSceneLoader>.Instance.LoadLevelInBackground(SceneNames.WorldMap, false);
    }	
}
