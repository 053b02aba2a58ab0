/*
 * Describes a rider for the UI by display name and picture name, both of which can be built from a
 * rider id such as sam_lee_parker. First and last names are split from the display name at its
 * first space and cached. Rider textures load from the Riders resources folder.
 */
using System; 
using System.IO; 
using System.Text; 
using UnityEngine; 

[Serializable]
public class UIRider 
{

	protected Enumerations.RiderID m_RiderID;
	protected string m_RiderName;
	protected string m_RiderPictureName;
	private string m_firstName; 
	private string m_lastName; 
	
	public UIRider(string name, string pic)
	{
		m_RiderName = name; 
		if(string.IsNullOrEmpty(pic)){
			m_RiderPictureName = "sam_lee_parker";
		}else{
			m_RiderPictureName = pic;
		}
	}
	
	public string RiderName
	{
		get { return m_RiderName; }
	}
	
	public string RiderPictureName
	{
		get { return m_RiderPictureName; }
	}
	
	public string firstName
	{
		get
		{
			if (string.IsNullOrEmpty(m_firstName))
			{
				m_firstName = GetFirstName(); 
			}
			return m_firstName; 
		}
	}
	
	public string lastName
	{
		get 
		{
			if (string.IsNullOrEmpty(m_lastName))
			{
				m_lastName = GetLastName(); 
			}
			return m_lastName; 
		}
	}
	
	protected string GetFirstName()
	{
		// Sam Lee Parker gives Sam here and Lee Parker as the last name; with no space, the last
		// name is the whole name.
		return m_RiderName.Substring(0, m_RiderName.IndexOf(' ')); 
	}

	protected string GetLastName()
	{
		return m_RiderName.Substring(m_RiderName.IndexOf(' ') + 1); 
	}
	
    public static UIRider CreateRiderFromID(string id) {
        return new UIRider(UIRider.GetRiderNameByID(id), id);
    }
    public static Texture2D GetRiderTextureFromID(string id)
    {
        Texture2D p = null;
        p = Resources.Load<Texture2D>(Path.Combine("Riders", id));
        return p;
    }

    public static Texture2D GetDefaultRiderTextureFromID()
    {
        Texture2D p = null;
        p = Resources.Load<Texture2D>(Path.Combine("Riders", "default_rider_pic"));
        return p;
    }

    public static string GetRiderNameByID(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return "Sam Lee Parker";
        }
        else
        {
            // Each underscore-separated part is capitalised and followed by a space, so
            // sam_lee_parker becomes Sam Lee Parker with a trailing space.
            string[] halfs = id.Split(new char[] { '_' });
            StringBuilder s = new StringBuilder();
            foreach (string half in halfs)
            {
                s.Append(char.ToUpper(half[0]) + half.Substring(1));
                s.Append(" ");
            }
            return s.ToString();
        }
    }

	
}
