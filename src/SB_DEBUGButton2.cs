/*
 * Pressing B logs a marker and asks AdManager to play an AdColony video when one is available,
 * going through OnClick.
 */
using UnityEngine;

public class SB_DEBUGButton2 : MonoBehaviour
{
    public FriendPicture fp;
    public int SpotIdToUnlock;

    private bool tmp = true;

    void OnClick()
    {
        Debug.Log("DEBUG BUTTON 2");

        AdManager.Instance.PlayVideoFromAdColonyIfAvailable();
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
