
public class UIScreenInputLock : UIScreen 
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Marked as a pop-up so it overlays the current screen and blocks input to it.
	/// </summary>
	public override bool IsPopUp()
	{
		return true;
	}

}
