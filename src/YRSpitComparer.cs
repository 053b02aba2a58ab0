/*
 * Orders spits by y from highest to lowest, so y 3 sorts before y 1; equal y ties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YRSpitComparer : IComparer<YRSpit> {

	#region IComparer<YRSpit> Members
	
	public int Compare (YRSpit x, YRSpit y) {
		
		if(x.y < y.y) {
			return 1;
		}
		else if(x.y > y.y) {
			return -1;
		}
		else {
			return 0;
		}
	}

	#endregion
	
}
