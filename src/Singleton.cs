using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance is the scene's one, else one created on a new GameObject named after
/// the type and kept across scene loads. Once the application is quitting it gives null, so that nothing is
/// created again while the scene is torn down; callers check for that.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance = null;
	private static bool mApplicationIsQuitting = false;

	public static T Instance {
		get{
			if(mApplicationIsQuitting)
				return null;
			if(mInstance == null) {
				mInstance = (T)FindObjectOfType(typeof(T));
				if(mInstance == null) {
					GameObject instanceGO = new GameObject(typeof(T).ToString());
					mInstance = instanceGO.AddComponent<T>();
					DontDestroyOnLoad(instanceGO);
				}
			}
			return mInstance;
		}
	}

	protected virtual void OnApplicationQuit()
	{
		mApplicationIsQuitting = true;
	}
}
