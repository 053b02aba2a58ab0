/// <summary>
/// Recovery speed grades, with UNDEFINED as the implicit zero default.
/// </summary>
public enum TrickRecoveryClassification
{
	UNDEFINED,
	FAST,
	NORMAL,
	LONG
}
