/// <summary>
/// Wave breaking states, implicitly valued from UNDEFINED 0 through FLAT 3.
/// </summary>
public enum TrickWaveBreakingClassification
{
	UNDEFINED,
	BREAKING,
	CURL,
	FLAT
}
