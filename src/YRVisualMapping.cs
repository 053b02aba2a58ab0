/*
 * Builds one label per key of a YRKeyMapping as children of this object and lays them out with a
 * UIGrid. The labels are kept by key so UpdateLabel can set a key's text to "Name = value".
 */
using UnityEngine;
using System.Collections.Generic;

public class YRVisualMapping : MonoBehaviour {
	private GameObject 						myGameobject;
	public UIGrid				 			grid;
	public UILabel 							labelModel;
	private Dictionary<YRKey,UILabel> 		labels;
	public YRKeyMapping	mapping 			{ private get; set; }

	private void Awake(){
		myGameobject = gameObject;

		// An assigned grid wins, then one on this object; a UIGrid is added only if neither
		// exists, so Reposition has a grid.
		if(grid == null){
		 grid = GetComponent<UIGrid>();
			if(grid == null)
				grid = gameObject.AddComponent<UIGrid>();
		}
	}
	
	public void InitVisualMapping(YRKeyMapping _mapping){
		mapping = _mapping;
		// A null mapping destroys the whole display rather than showing an empty grid.
		if(mapping==null)
		{
			Destroy( myGameobject );
			return;
		}		
		// Each call starts a new dictionary, but labels created by earlier calls stay as children.
		labels = new Dictionary<YRKey, UILabel>(); 
		
		foreach( YRKey key in mapping.mapping.Keys ){
			AddLabel(key);
		}
		grid.Reposition();
	}	
	
	private void AddLabel(YRKey key){
		if ( myGameobject == null ){
			return;
		}
		//ajouter un Empty gameobject avec un Label dedans
		string 			label_name 	= System.Enum.GetName( typeof( YRKey ), key );
		GameObject 		labelParent = new GameObject( label_name );
		labelParent.transform.parent 	= myGameobject.transform;
		labelParent.layer 				= LayerMask.NameToLayer( "YRUI" );
		
		UILabel 		label 		=  labelParent.AddComponent<UILabel>();
		label.font					= labelModel.font;
		label.transform.localScale 	= Vector3.one*50;
		
		//enregistrer le label
		labels.Add( key, label );		
	}
	
	private void UpdateLabel(YRKey key, float value){
		string label_name 		= System.Enum.GetName( typeof( YRKey ), key );
		// A key that InitVisualMapping did not add throws KeyNotFoundException.
		labels[key].text 		= label_name + " = " + value;
	}
}
