/*
 * Parses pose data from an XML string. The bones are read first, each with a name and translate
 * and rotate flags. Then come the poses, each an id plus a '/'-separated list with one token per
 * bone in the bones' document order. Each pose becomes a table from bone name to YRBoneData,
 * stored under its id.
 */
using UnityEngine;
using System.Collections;
using System.Xml ;
using System.Xml.XPath ; 


public class YRPosesManager
{
	public ArrayList 	__bonesName ;

	// names (key) and transform booleans (value)
	public Hashtable __bonesTranslate;
	public Hashtable __bonesRotate;
	// pose id (as string) (key) and pose data (value)
	public Hashtable __posesData ;
	
	public YRPosesManager (string _xml)
	{
		__bonesTranslate = new Hashtable() ;
		__bonesRotate = new Hashtable();

		__posesData = new Hashtable() ;
		
		__bonesName = new ArrayList() ;
		
		XmlDocument xmlDoc = new XmlDocument(); 
		// With no resolver set, loading fetches no external DTDs or entities.
		xmlDoc.XmlResolver = null ;
		xmlDoc.LoadXml(_xml) ; 
		XmlNode node = xmlDoc.DocumentElement  ;
		
		
		XmlNodeList nodes ;
		XmlNodeList nodes_p ;
		XmlAttributeCollection coll ;
		
		
		nodes = node.SelectNodes("/data/donneesPoses/bones/bone"); 
		int nb = nodes.Count ;

		// first, get bone
		for (int i = 0 ; i < nb ; i++)
		{
			coll = nodes.Item(i).Attributes ; 
			__bonesName.Add (coll.GetNamedItem("name").InnerText) ;			
			__bonesTranslate[coll.GetNamedItem("name").InnerText] = coll.GetNamedItem("translate").InnerText ; 
			__bonesRotate[coll.GetNamedItem("name").InnerText] = coll.GetNamedItem("rotate").InnerText ; 

		}
		
		
		
		nodes = node.SelectNodes("/data/donneesPoses/poses/pose"); 
		nb = nodes.Count ;
		for (int i = 0 ; i < nb ; i++)
		{
			coll = nodes.Item(i).Attributes ; 
			//pose data to analyse
			addPose (coll.GetNamedItem("id").InnerText, nodes.Item(i).InnerText);

		}
		
	}

	protected void addPose (string _name, string _txt)
	{
		char[] delimiterChars = { '/'};
		string[] tokens = _txt.Split(delimiterChars);
		
		Hashtable newPose = new Hashtable() ;

		for (int i = 0 ; i < tokens.Length; i++)
		{
			// Tokens map to bones by position, so the bones must be read first. More tokens than
			// bones throws; fewer tokens leave the last bones out of the pose.
			newPose[__bonesName[i]] = new YRBoneData(tokens[i]) ;
		}
		

		
		// Add throws on a repeated pose id.
		__posesData.Add (_name, newPose) ;
		
	}

	public Hashtable getPose(string _name)
	{
		return (Hashtable) __posesData[_name] ;
	}

	public bool translateBone (string _name)
	{
		string r = (string) __bonesTranslate[_name] ;
		// Only the exact, case-sensitive text "true" yields true. The name must be one of the
		// parsed bones.
		return r.Equals ("true") ;
	}

	public bool rotateBone (string _name)
	{
		string r = (string) __bonesRotate[_name] ;
		return r.Equals ("true") ;
	}
	
	public ArrayList getBonesName()
	{
		return __bonesName ;
	}
	
	public ICollection getPosesName()
	{
		return __posesData.Keys ;
	}

}
