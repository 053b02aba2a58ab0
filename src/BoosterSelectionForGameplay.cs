/*
 * Collects the boosters active for one run and adds each instance once; Booster does not override
 * Equals, so duplicates are found by reference, not by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoosterSelectionForGameplay 
{
	private List<Booster> m_ActiveBoosters = new List<Booster>();
	public List<Booster> ActiveBoosters
	{
		get {
			return m_ActiveBoosters;
		}
	}

	public void AddBoosterToActiveBoosterList(Booster booster)
	{
		if (m_ActiveBoosters.Contains(booster))
		{
			UnityEngine.Debug.LogWarning("Booster is already in the active list : "+booster.BoosterId);
		}
		else
		{
			m_ActiveBoosters.Add(booster);
		}
	}
}
