using UnityEngine;

public class XMLTextFiller : MonoBehaviour
{
    protected UILabel m_Label;

	// Use this for initialization
	void Start ()
    {
        m_Label = transform.GetComponent<UILabel>();
        // Overwrites the label with fixed text at Start.
        m_Label.text = "Hello, this text has been serialized";
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
