/*
 * Shows a FacebookFriend's profile picture on the UITexture of its own GameObject. Each frame it
 * copies ProfilePicture whenever that differs from the texture shown, so a picture that finishes
 * downloading later appears without further calls.
 */
using UnityEngine;

public class FriendPicture : MonoBehaviour
{
	protected FacebookFriend m_FriendDisplayed;

	public FacebookFriend FriendDisplayed
	{
		get 
		{
			return m_FriendDisplayed;
		}

		set
		{
			m_FriendDisplayed = value;
		}
	}

	private UITexture m_Picture;

	void Awake()
    {
        // The UITexture must sit on the same GameObject; Update uses it without a null check.
        m_Picture = this.transform.GetComponent<UITexture>();
        if(m_Picture == null)
            Debug.Log("Friend Picture - Unable to find m_Picture");
    }

	void Update ()
	{
		// Check for change in photo
        if (m_FriendDisplayed != null && m_Picture.mainTexture != m_FriendDisplayed.ProfilePicture)
        {
            SetPicture(m_FriendDisplayed.ProfilePicture);
        }
	}

    public void SetPicture(Texture t)
    {
        Debug.Log("Setting picture...");
        m_Picture.mainTexture = t;
    }

}
