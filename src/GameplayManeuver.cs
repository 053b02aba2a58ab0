/*
 * Static catalogue of gameplay maneuvers, each pairing an enum name with a display label and the
 * spot at which it unlocks. The static constructor builds the list once, before the class is first
 * used, and GetManeuverFromName searches it in insertion order.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayManeuver {

	public YRGameplayManeuverName ManeuverName;
	public string ManeuverDisplayName;
	public int UnlockedAtSpot;
	
	/// <summary>
	/// Filled by the static constructor, so it is never null when read through this class.
	/// </summary>
	public static List<GameplayManeuver> Maneuvers;
	
	static GameplayManeuver()
	{
		List<GameplayManeuver> _maneuvers = new List<GameplayManeuver>();
		// Entries that do not set UnlockedAtSpot keep the int default of 0.
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Take Off",
			ManeuverName = YRGameplayManeuverName.TAKEOFF
		} );
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Up and Down",
			ManeuverName = YRGameplayManeuverName.UP_DOWN
		} );
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Back",
			ManeuverName = YRGameplayManeuverName.BACK
		} );
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Cutback Speed Check",
			UnlockedAtSpot = 4,
			ManeuverName = YRGameplayManeuverName.CUTBACK_SPEEDCHECK
		} );
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Cutback Full",
			UnlockedAtSpot = 9,
			ManeuverName = YRGameplayManeuverName.CUTBACK_FULL
		} );
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Bottom Take Off",
			UnlockedAtSpot = 13,
			ManeuverName = YRGameplayManeuverName.BOTTOM_TAKEOFF
		} );
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Stall",
			UnlockedAtSpot = 100,
			ManeuverName = YRGameplayManeuverName.STALL
		} );

		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Camera",
			UnlockedAtSpot = 102,
			ManeuverName = YRGameplayManeuverName.CAMERA
		} );
		
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Tube",
			UnlockedAtSpot = 112,
			ManeuverName = YRGameplayManeuverName.TUBE
		} );
		
		_maneuvers.Add( new GameplayManeuver()
		{
			ManeuverDisplayName = "Cutback Reverse",
			UnlockedAtSpot = 800,
			ManeuverName = YRGameplayManeuverName.CUTBACK_REVERSE
		} );
		
		Maneuvers = _maneuvers;
	}
	
	/// <summary>
	/// Returns the first entry whose name matches; otherwise it logs an error and returns null, so
	/// callers must handle null.
	/// </summary>
	public static GameplayManeuver GetManeuverFromName (YRGameplayManeuverName maneuverName)
	{
		foreach (GameplayManeuver maneuver in Maneuvers)
		{
			if (maneuver.ManeuverName.Equals(maneuverName)) {
				return maneuver;
			}
		}
		Debug.LogError("[GameplayManeuver] GetManeuverFromName : No GameplayManeuver found with name : " + maneuverName);
		return null;
	}
}
