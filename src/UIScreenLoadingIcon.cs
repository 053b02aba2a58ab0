
/// <summary>
/// Screen type whose Start and Update methods are both empty.
/// </summary>
public class UIScreenLoadingIcon : UIScreen{
	void Start () 
	{

	}
	
	void Update ()
	{
	}
}
