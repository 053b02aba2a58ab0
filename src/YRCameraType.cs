/// <summary>
/// Camera kinds: CAM_MAIN 0, CAM_GOPRO 1, and UNDEFINED set apart at 99.
/// </summary>
public enum YRCameraType 
	{ 
		CAM_MAIN	= 0,
		CAM_GOPRO	= 1,
		UNDEFINED	= 99
	};
