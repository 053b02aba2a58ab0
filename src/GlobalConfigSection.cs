/*
 * Base component for settings sections saved to and loaded from JSON.
 */
using UnityEngine;

public abstract class GlobalConfigSection : MonoBehaviour 
{
	public abstract JSONObject ToJson();

	public abstract void InitFromJson(JSONObject json);
}
