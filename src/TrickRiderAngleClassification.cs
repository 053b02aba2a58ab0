/// <summary>
/// Rider angle grades in which UNDEFINED takes 0, and MAX through HORIZONTAL follow.
/// </summary>
public enum TrickRiderAngleClassification
{
	UNDEFINED,
	MAX,
	UP,
	HORIZONTAL
}
