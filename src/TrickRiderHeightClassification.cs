/// <summary>
/// Rider height grades, implicitly valued 0 to 3 starting at UNDEFINED.
/// </summary>
public enum TrickRiderHeightClassification
{
	UNDEFINED,
	MAX,
	TOP,
	MIDDLE
}
