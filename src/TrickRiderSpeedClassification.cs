/// <summary>
/// Rider speed grades in which the default value 0 is UNDEFINED, followed by MAX.
/// </summary>
public enum TrickRiderSpeedClassification
{
	UNDEFINED,
	MAX,
	FAST,
	NORMAL
}
