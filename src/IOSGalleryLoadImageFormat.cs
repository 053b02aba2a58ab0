/// <summary>
/// Image formats PNG and JPEG, which implicitly take 0 and 1.
/// </summary>
public enum IOSGalleryLoadImageFormat {

		PNG,
		JPEG	
		
	};
