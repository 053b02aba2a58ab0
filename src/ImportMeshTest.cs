using UnityEngine;

/// <summary>
/// Space key loads an OBJ file by name from a fixed path into meshFilter.
/// </summary>
public class ImportMeshTest : MonoBehaviour
{
	 public MeshFilter meshFilter;
   	 public string meshName;

	private Mesh mesh;
	private ObjImporter objImporter;

	
	// Use this for initialization
	void Start ()
	{
		objImporter = new ObjImporter();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Space))
		{
            mesh = objImporter.ImportFile("C://TEST/" + meshName + ".obj" );
			// Every imported mesh gets the same fixed name whatever meshName is.
			mesh.name = "teddy";
			meshFilter.mesh = mesh;
		}
	}
}
