/// <summary>
/// Gender values, where Unknown is 0 and therefore the default.
/// </summary>
public enum GoogleGender  {
		Unknown = 0,
		Male    = 1,
		Female  = 2
	};
