/*
 * Creates seven empty holder objects when the component wakes, one per particle kind. They are
 * parented under this object, so they move and switch on or off with it. The holders and their
 * cached transforms are exposed as properties, which are null until Awake has run.
 */
using UnityEngine;


public class YRParticlesHolder : MonoBehaviour {

	public GameObject Particules_Cretes ;
	public GameObject Particules_Explosions ;
	public GameObject Particules_Mousses ;
	public GameObject Particules_MoussesTube ;
	public GameObject Particules_Spit_1 ;
	public GameObject Particules_Spit_2 ;
	public GameObject Particules_Voile ;

	public GameObject CretesGO	{get; set;} 
	public GameObject ExplosionsGO	{get; set;} 
	public GameObject MoussesGO	{get; set;} 
	public GameObject MoussesTubeGO	{get; set;} 
	public GameObject Spit_1GO	{get; set;} 
	public GameObject Spit_2GO	{get; set;} 
	public GameObject VoileGO	{get; set;} 

	public Transform CretesTransform	{get; set;}
	public Transform ExplosionsTransform	{get; set;}
	public Transform MoussesTransform	{get; set;}
	public Transform MoussesTubeTransform	{get; set;}
	public Transform Spit_1Transform	{get; set;}
	public Transform Spit_2Transform	{get; set;}
	public Transform VoileTransform	{get; set;}
	
	
	Transform myTransform	{get; set;} 
	
	
	void Awake()
	{
		// The transform is cached so the seven parent assignments below use a single lookup.
		myTransform = transform ;
		
		CretesGO = new GameObject ("Particules_Cretes_holder");
		ExplosionsGO = new GameObject ("Particules_Explosions_holder");
		MoussesGO = new GameObject ("Particules_Mousses_holder");
		MoussesTubeGO = new GameObject ("Particules_MoussesTube_holder");
		Spit_1GO = new GameObject ("Particules_Spit_1_holder");
		Spit_2GO = new GameObject ("Particules_Spit_2_holder");
		VoileGO = new GameObject ("Particules_Voile_holder");

		CretesTransform = CretesGO.transform;
		ExplosionsTransform = ExplosionsGO.transform;
		MoussesTransform = MoussesGO.transform;
		MoussesTubeTransform = MoussesTubeGO.transform;
		Spit_1Transform = Spit_1GO.transform;
		Spit_2Transform = Spit_2GO.transform;
		VoileTransform = VoileGO.transform;

		CretesTransform.parent = myTransform;
		ExplosionsTransform.parent = myTransform;
		MoussesTransform.parent = myTransform;
		MoussesTubeTransform.parent = myTransform;
		Spit_1Transform.parent = myTransform;
		Spit_2Transform.parent = myTransform;
		VoileTransform.parent = myTransform;
		
	}

	
	
	/// <summary>
	/// Deactivating this object also makes all of its children inactive in the hierarchy. Awake
	/// does not run again on re-enable, so the same holders are kept.
	/// </summary>
	public void DisableParticles()
	{
		gameObject.SetActive (false);
	}
	

	public void EnableParticles()
	{
		gameObject.SetActive (true);
	}

}
