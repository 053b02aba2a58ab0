/// <summary>
/// Annotation style for a plus button: none 0, bubble 1, inline 2.
/// </summary>
public enum AN_PlusBtnAnnotation {

	ANNOTATION_NONE		= 0,
	ANNOTATION_BUBBLE	= 1,
	ANNOTATION_INLINE	= 2
	
};
