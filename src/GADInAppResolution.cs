/// <summary>
/// In-app resolution outcomes run from success at 0 to cancelled at 3.
/// </summary>
public enum GADInAppResolution {
	RESOLUTION_SUCCESS   = 0,
	RESOLUTION_FAILURE   = 1,
	RESOLUTION_INVALID_PRODUCT = 2, 
	RESOLUTION_CANCELLED = 3
	
};
