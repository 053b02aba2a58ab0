/*
 * Forces the sibling UILabel's text to upper case once at Start and again whenever an OnLocalize
 * message reaches this object, so freshly localized text is also shown in capitals.
 */
using UnityEngine;

public class AllCapsLocalize : MonoBehaviour
{
    private string CurrentText;
    private string AllCapsText;
    private UILabel Label;
    
    void Awake()
    {
        Label = transform.GetComponent<UILabel>();
        if (Label == null)
            Debug.LogError("[AllCapsLocalize] Error getting UILabel on gameobject : " + gameObject.name);    
    }
    
    void Start()
    {
        Label.text = Label.text.ToUpper();
    }

    void OnLocalize()
    {
        Label.text = Label.text.ToUpper();
    }

}
