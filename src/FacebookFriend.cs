/*
 * Holds one Facebook friend's id, first name, profile picture and a FriendUser for game progress.
 * SetPictureFromID reuses a texture cached in FriendManager.FriendProfilePictures. Otherwise it
 * asks the Graph API for a 128×128 picture URL, downloads the image, caches it there and stores it
 * on the friend. FriendPicture then picks the image up by polling ProfilePicture.
 */
using UnityEngine;
using System;
public class FacebookFriend
{
	private bool IsProfilePictureSet;
	private int retries = 0;

	protected string m_FacebookID;
	protected string m_Name;
	protected Texture m_ProfilePicture;
	protected FriendUser m_UserProfile;
	
	public FacebookFriend(string id, string name)
	{
		m_FacebookID = id;
		m_Name = name;
		m_UserProfile = new FriendUser();
	}
	
	public FacebookFriend(string id, string name, Texture texture, User user)
	{
		m_FacebookID = id;
		m_Name = name;
		m_ProfilePicture = texture;
		m_UserProfile = new FriendUser();
	}
	
	public string FacebookID
	{
		get {
			return m_FacebookID;
		}
		set {
			m_FacebookID = value;
		}
	}
	public string Name
	{
		get {
			return m_Name;
		}
		set {
			m_Name = value;
		}
	}
	public Texture ProfilePicture
	{

		get {
			return m_ProfilePicture;
		}
		set {
			m_ProfilePicture = value;
		}
	}

	public FriendUser UserProfile
	{

		get {
			return m_UserProfile;
		}
		set {
			m_UserProfile = value;
		}
	}

	public void SetPictureFromID()
	{
		if(!FriendManager.FriendProfilePictures.ContainsKey(m_FacebookID))
		{
			string url = FacebookJSONUtils.GetPictureURL(FacebookID, 128, 128, null);

            // retries belongs to this object: the first error calls SetPictureFromID again, and
            // the second error stops, so a picture costs at most two Graph calls.
            FB.API(url, Facebook.HttpMethod.GET, result =>
            {
            	if (result.Error != null)
                {
                    FacebookJSONUtils.LogError(result.Error);
                    retries++;
                    if(retries < 2) {
                        SetPictureFromID();
                    }
                    return;
                }
				string pictureURL = FacebookJSONUtils.DeserializePictureURLString(result.Text);
				SimpleDownloader.Instance.GetImageFromURL(pictureURL, SavePictureToFriendManager);
            });
		}
		else
		{
			SetPicture(FriendManager.FriendProfilePictures[m_FacebookID]);
		}
	}
	
	public void SavePictureToFriendManager(Texture t)
	{
		// When this friend is the player, the texture also becomes GameManager's profile picture.
		if(FB.IsLoggedIn && m_FacebookID.Equals(FB.UserId))
			Singleton<GameManager>.Instance.ProfilePictureTexture = t;
		FriendManager.FriendProfilePictures.Add(m_FacebookID, t);
		SetPicture(t);
	}
	
	public void SetPicture(Texture t)
	{
		m_ProfilePicture = t;
	}
	
}
