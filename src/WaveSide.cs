/// <summary>
/// Side a wave breaks to, as read from its breaking_way (YRWaveModel.GetBreakingWay). 0, a wave with no
/// breaking_way, is neither: the start layout shows both sides, as YRCameraSide's BOTH.
/// </summary>
public enum WaveSide {
	Left = 1,
	Right = 2
}
