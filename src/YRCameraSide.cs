/// <summary>
/// Camera side choice, where BOTH is 0 and therefore the default.
/// </summary>
public enum YRCameraSide	{ 
    BOTH	= 0,
    LEFT	= 1,
    RIGHT	= 2
};
