/// <summary>
/// Post outcomes where RESULT_OK is 0 and every failure is nonzero.
/// </summary>
public enum InstagramPostResult {
					RESULT_OK				= 0,
					NO_APPLICATION_INSTALLED= 1,
					USER_CANCELLED			= 2,
					SYSTEM_VERSION_ERROR	= 3,
					INTERNAL_EXCEPTION		= 4
					
				};
