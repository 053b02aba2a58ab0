/// <summary>
/// Nine screen anchors numbered 0 to 8 row by row, top row first.
/// </summary>
public enum ScreenPosition {
		UpperLeft	 = 0,
		UpperMiddle	 = 1,
		UpperRight	 = 2,
		Left		 = 3,
		Middle		 = 4,
		Right		 = 5,
		LowerLeft	 = 6,
		LowerMiddle	 = 7,
		LowerRight	 = 8
	};
