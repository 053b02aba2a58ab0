/*
 * Enum of error kinds: none, network, or application error in header or body.
 */
using UnityEngine;

namespace Swrve.Helpers
{
	public enum WwwDeducedError {
	    NoError,
	    NetworkError,
	    ApplicationErrorHeader,
	    ApplicationErrorBody
	}
}
