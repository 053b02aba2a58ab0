// Stand-in for Stan's Assets' SA_Singleton<T> (the plugins' scene singleton): the first read of instance
// makes a GameObject named after T carrying a T, kept across levels, as the plugin does.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_Instance;

	public static T instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(s_Instance.gameObject);
			}
			return s_Instance;
		}
	}
}
