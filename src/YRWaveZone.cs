using UnityEngine;

/// <summary>
/// Holds one zone of a wave. Its fields are public and are filled by callers after the empty
/// constructor.
/// </summary>
public class YRWaveZone
{
	/// <summary>
	/// Le nombre de points
	/// </summary>
	public int nbVals;

	/// <summary>
	/// Hauteur du creux
	/// </summary>
	public float creux;

	/// <summary>
	/// La position x de départ de la zone
	/// </summary>
	public int debutPos;

	/// <summary>
	/// La position y de départ de la zone
	/// </summary>
	public float yDebut;
	
	/// <summary>
	/// Le sens de la zone
	/// </summary>
	public int sens;
	
	/// <summary>
	/// La position x de fin de la zone
	/// </summary>
	public int finPos;
	
	/// <summary>
	/// La position y de fin de la zone
	/// </summary>
	public float yFin;

	/// <summary>
	/// No field is set here, so the integers and floats start at 0.
	/// </summary>
	public YRWaveZone()
	{ 	
	}
}
