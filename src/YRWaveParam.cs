using UnityEngine;

/// <summary>
/// Parametre d'une vague reçu du serveur
/// </summary>
public class YRWaveParam {

	/// <summary>
	/// Le type du paramètre
	/// </summary>
	public string type;
	
	/// <summary>
	/// Le nom du paramètre
	/// </summary>
	public string name;
	
	/// <summary>
	/// La valeur du paramètre
	/// </summary>
	public string val;
	
	/// <summary>
	/// Constructeur
	/// </summary>
	/// <param name='_type'>
	/// Type du paramètre
	/// </param>
	/// <param name='_name'>
	/// Nom du paramètre
	/// </param>
	/// <param name='_val'>
	/// Valeur du paramètre
	/// </param>
	public YRWaveParam(string _type, string _name, string _val )
	{
		// All three values are kept as raw strings from the server, and this class parses none of
		// them.
		type = _type;
		name = _name;
		val = _val;
	}
	
	/// <summary>
	/// Ecrire le paramètre
	/// </summary>
	public override string ToString()
	{
		// Produces a space-separated form "type name value", mostly useful for logging.
		return type+ " "+name+" " + val;
	}
}
