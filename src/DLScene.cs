/*
 * Base component for per-scene deep-link handlers: on Start each one registers its scene type with
 * DeepLinkManager, and subclasses supply navigation, custom actions and module closing.
 */
using UnityEngine;

public abstract class DLScene : MonoBehaviour
{

	[SerializeField]
	private UIScreen m_DefaultScreen;

    public enum DLSceneType
    {
        NOT_SET,
        LOGIN,
        WORLDMAP,
        QUIVER,
        GAMEPLAY
    }

    public abstract DLSceneType GetSceneType();
	
	public void Start()
	{
		DeepLinkManager.SetCurrentScene(GetSceneType());
	}

	public abstract void OnDLSceneChange();

	public abstract void CloseModules();

	public  abstract void GoTo(DLSceneType target);

    public abstract void CustomAction(string action);

    /// <summary>
    /// Pops screens until the default screen is on top; the containment check keeps the loop from
    /// popping forever when that screen is absent.
    /// </summary>
    public void CloseScreens()
    {
		if(Singleton<UIController>.Instance.StackContainsScreen(m_DefaultScreen))
		{
			while(Singleton<UIController>.Instance.GetCurrentScreen() != m_DefaultScreen)
			{
				Singleton<UIController>.Instance.PopScreen();
			}
		}
		else
		{
			Debug.LogError("[DLScene] Can't close screens because default screen isn't in UIController stack");
		}
    }

}
