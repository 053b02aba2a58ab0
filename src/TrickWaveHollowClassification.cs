/// <summary>
/// Wave hollow grades in which UNDEFINED is 0, followed by HIGH, MEDIUM and NORMAL.
/// </summary>
public enum TrickWaveHollowClassification
{
	UNDEFINED,
	HIGH,
	MEDIUM,
	NORMAL
}
