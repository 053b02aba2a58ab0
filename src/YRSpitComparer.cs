using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class YRSpitComparer : IComparer<YRSpit> {

	#region IComparer<YRSpit> Members
	
	/// <summary>
	/// Sorts by descending y, highest spray first; equal y keeps no defined order.
	/// </summary>
	public int Compare (YRSpit x, YRSpit y) {
		
		YRSpit spitX = (YRSpit)x;
		YRSpit spitY = (YRSpit)y;
		if(spitX.y < spitY.y) {
			return 1;
		}
		else if(spitX.y > spitY.y) {
			return -1;
		}
		else {
			return 0;
		}
	}

	#endregion
	
}
