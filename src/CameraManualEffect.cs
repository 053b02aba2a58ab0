using UnityEngine;

/// <summary>
/// Forwards blur on and off to CameraBlurEffect.Instance, which must already have run Awake.
/// </summary>
public class CameraManualEffect : MonoBehaviour
{
	public static CameraManualEffect Instance;
	
	void Awake()
	{
		Instance = this;
	}
    
    public void EnableBlur()
    {
        CameraBlurEffect.Instance.DisplayBlur();
        
        // Loop through the list of children
        foreach (Transform child in gameObject.transform)
        {
        }
    }
    
    public void DisableBlur()
    {
        CameraBlurEffect.Instance.HideBlur();
        
        // Loop through the list of children
        foreach (Transform child in gameObject.transform)
        {
        }
    }
}
