/// <summary>
/// Speed and balance loss grades, running from UNDEFINED 0 to BAD 3.
/// </summary>
public enum TrickSpeedAndBalanceLossClassification
{
	UNDEFINED,
	GOOD,
	NORMAL,
	BAD
}
