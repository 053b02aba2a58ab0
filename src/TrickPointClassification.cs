/// <summary>
/// Point grades in which UNDEFINED is implicitly 0, making it the default.
/// </summary>
public enum TrickPointClassification
{
	UNDEFINED,
	HIGH,
	NORMAL,
	LOW
}
