/*
 * Exposes the text typed into three input fields (username, password, email) through read-only
 * properties. Awake finds the three inputs among its children and throws if any is missing. Each
 * property re-reads all three fields, so the values are current at the moment of access.
 * ShowScreen and HideScreen toggle the screen's GameObject.
 */
using UnityEngine;

public class LoginScreen : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake, so it refers to the last screen to awake.
    /// </summary>
    public static LoginScreen Instance;
    
    protected UIInput m_UsernameField;
    protected UIInput m_PasswordField;
    protected UIInput m_EmailField;

    protected string m_UsernameValue;
    protected string m_PasswordValue;
    protected string m_EmailValue;
    
    public string UsernameValue
    {
        get
        {
            // Reads all three fields on every access, not only the one returned.
            GetInputsInFields();
            return m_UsernameValue;
        }
    }
        
    public string PasswordValue
    {
        get
        {
            GetInputsInFields();
            return m_PasswordValue;
        }
    }

    public string EmailValue
    {
        get
        {
            GetInputsInFields();
            return m_EmailValue;
        }
    }

#region UNITY_CONVENTION
    void Awake ()
    {
        Instance = this;
        // A missing child makes Find return null, so the GetComponent call on it throws. The catch
        // turns that, and the explicit check, into one NullReferenceException with the same
        // message.
        try
        {
            m_UsernameField = this.transform.Find("Input - Username").GetComponent<UIInput>();
            m_PasswordField = this.transform.Find("Input - Password").GetComponent<UIInput>();
            m_EmailField = this.transform.Find("Input - Email").GetComponent<UIInput>();
            if (m_UsernameField == null || m_PasswordField == null || m_EmailField == null)
            {
                throw new System.NullReferenceException("LoginScreen - Unable to find some UIComponents");
            }
        }
        catch
        {
            throw new System.NullReferenceException("LoginScreen - Unable to find some UIComponents");
        }
    }
    // Use this for initialization
    void Start () 
    {       
    }
    
    // Update is called once per frame
    void Update () 
    {       
    }
#endregion
    
#region INITIALIZATION
    void GetInputsInFields()
    {
        m_UsernameValue = m_UsernameField.text;
        m_PasswordValue = m_PasswordField.text;
        m_EmailValue = m_EmailField.text;
    }    
#endregion
    
    /// <summary>
    /// Deactivating the object also stops its Update and other per-frame callbacks.
    /// </summary>
    public void HideScreen()
    {
        gameObject.SetActive(false);
    }
    
    public void ShowScreen()
    {
        // show me myself
        gameObject.SetActive(true);
    }
}
