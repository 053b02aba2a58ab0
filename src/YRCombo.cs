/*
 * Groups two or more finished tricks into a combo by keeping their indexes into the caller's list
 * of done tricks. The bonus stays zero until finish sums the scores of those tricks from the list
 * it is given. ToString writes the bonus followed by the indexes, all colon-separated.
 */
using System.Collections;
using UnityEngine;

public class YRCombo
{
	// combo step score, ex: ["ollie","360flip"], [100, 700]
	protected float __bonus;
	// indexs of combos tricks in YRScoreManager.__tricksDone
	protected ArrayList __indexTricks;

	public YRCombo(int _indexTrick1, int _indexTrick2)
	{
		__indexTricks = new ArrayList();
		__indexTricks.Add(_indexTrick1);
		__indexTricks.Add(_indexTrick2);
	}

	public void addTrick(int _index)
	{
		__indexTricks.Add(_index);
	}

	public void finish(ArrayList _tricksDone)
	{
		__bonus = 0;
		foreach (int index in __indexTricks)
		{
			// Each stored index must be valid in the list passed in, or the indexer throws.
			YRTrickDone trik = (YRTrickDone)_tricksDone[index];
			__bonus += trik.score;
		}
	}

	public float getBonus()
	{
		return __bonus;
	}

	// return combo nb tricks
	public int getNbTricks()
	{
		return __indexTricks.Count;
	}

	// return tricks in combo
	public ArrayList getTricksIndex()
	{
		return __indexTricks;
	}

	public string ToString()
	{
		string tricksIndex = string.Empty;
		int i = 0;
		foreach (int index in __indexTricks)
		{
			tricksIndex += (index);
			i++;
			if (i < __indexTricks.Count)
			{
				tricksIndex += ":";
			}
		}
		// Example: bonus 800 with indexes 3 and 4 gives "800:3:4".
		return __bonus + ":" + tricksIndex;
	}
}
