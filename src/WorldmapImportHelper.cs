using UnityEngine;

/// <summary>
/// Helps a world map import. A spot whose position in the game differs from its exported one gets a line
/// between the two, with a material for the distance (in steps of 25 units), loaded from
/// Resources/WorldMap/DiffLine&lt;diff&gt;.
/// </summary>
public class WorldmapImportHelper
{
	public Material GetLineMaterial(int diff)
	{
		return Resources.Load("WorldMap/DiffLine" + diff, typeof(Material)) as Material;
	}
}
