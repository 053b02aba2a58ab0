/// <summary>
/// Data send modes, with reliable as 0 and unreliable as 1.
/// </summary>
public enum GameCenterDataSendType {		
					RELIABLE 	= 0,
					UNRELIABLE 	= 1						
};
