/*
 * Gives scene code one shared MaterialSwitcher through Instance, and swaps the body, board, fins
 * and hairs materials to the normal shader. Instance reuses any loaded MaterialSwitcher. Otherwise
 * it attaches one to a GameObject named after the type, creating that object if needed.
 * SetInTubeShader goes through SetNormalShader, so both depend on the isTubeShader flag.
 */
using UnityEngine;

public class MaterialSwitcher : MonoBehaviour 
{

	public Material board;
	public Material body;
	public Material fins;
	public Material hairs;

	private static MaterialSwitcher mInstance;
	public static MaterialSwitcher Instance
	{
	    get
	    {
	        if (mInstance == null)
	        {
	            mInstance = (MaterialSwitcher)FindObjectOfType(typeof (MaterialSwitcher));
	            if (mInstance == null)
	            {
	                string tName = typeof (MaterialSwitcher).ToString();
	                GameObject tObj = GameObject.Find(tName);
	                if (tObj == null)
	                {
	                    tObj = new GameObject();
	                    tObj.name = tName;
	                }
	                mInstance = tObj.AddComponent<MaterialSwitcher>();
	            }
	        }
	        return mInstance;
	    }
	}
	
	public bool isTubeShader;
	
	public Shader silhouette;
	public Shader normal;
	
	public Color silhouetteColor;
	
	public void SetInTubeShader()
	{
		SetNormalShader();
	}
	
	public void SetNormalShader()
	{
		// Only the first call after the flag is set changes anything. Unassigned materials are
		// skipped one by one.
		if(isTubeShader) 
		{
			if(body != null)
				body.shader = normal;
			
			if(board != null)
				board.shader = normal;
			
			if(fins != null)
				fins.shader = normal;
			
			if(hairs != null)
				hairs.shader = normal;
			
			isTubeShader = false;
		}
	}
	
	public void SetSilhouetteColor(Color silhouetteColor)
	{
		this.silhouetteColor = silhouetteColor;
	}
}
