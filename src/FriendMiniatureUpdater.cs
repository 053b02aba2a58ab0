using UnityEngine;

/// <summary>
/// Polls every half second, starting after 1 s, until FriendManager is Ready, then places the
/// markers once. Only one instance is kept.
/// </summary>
public class FriendMiniatureUpdater : MonoBehaviour
{
    public static FriendMiniatureUpdater Instance;

    private void Awake()
    {
        if (Instance != null)
        {
            // A duplicate spawned by UpdateFacebookFriends removes itself, so polling never
            // doubles.
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
        }
    }
	
	void Start ()
    {
        InvokeRepeating("CheckFriendManagerState", 1f, 0.5f);
        Singleton<UIController>.Instance.ShowLoadingIcon();
	}

    public void CheckFriendManagerState()
    {
        if (FriendManager.Ready)
        {
            FriendManager.SetMiniaturesOnRegionPins();
            Singleton<UIController>.Instance.HideLoadingIcon();
            CancelInvoke("CheckFriendManagerState");
        }
    }

    private void OnDestroy()
    {
        CancelInvoke("CheckFriendManagerState");
        // Hides the loading icon shown in Start, even if polling never finished; when the level is
        // left, the UI may be gone already, and asking the Singleton for it would make a new one.
        if(FindObjectOfType<UIController>() != null)
            Singleton<UIController>.Instance.HideLoadingIcon();
    }
}
