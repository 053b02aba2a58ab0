/*
 * Pressing B asks AdManager to play a Unity Ads video when one is available. With SB_DEBUGButton2
 * also active, one press fires both.
 */
using UnityEngine;

public class SB_DEBUGButton3 : MonoBehaviour
{
    public FriendPicture fp;
    public int SpotIdToUnlock;

    private bool tmp = true;

    void OnClick()
    {
        Debug.Log("DEBUG BUTTON 3");
        AdManager.Instance.PlayVideoFromUnityAdsIfAvailable();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            Debug.Log("B PRESSED");
            OnClick();
        }
    }
}
