namespace Swrve.Input
{
	/// <summary>
	/// This interface will abstract away the actual implementation for checking mouse clicks.
	/// </summary>
	public interface IInputManager {
		/// <summary>
		/// Abstraction for <link>UnityEngine.Input.GetMouseButtonUp</link>
		/// GetMouseButtonUp also returns true if the mouse wad pressed and released all during this frame.
		/// 
		/// In the editor, platform independent mouse button enums are:
		/// 
		/// 0 : Left Mouse Button.
		/// 1 : Right Mouse Button.
		/// 2 : Middle mouse button or Shift-Left Mouse Button.
		/// 3 : Control-Left Mouse Button.
		/// 
		/// Alt-Left Mouse Button (OSX only).
		/// On OSX, CTRL-Left Mouse Button is translated to right mouse button, since OSX by default
		/// doesn't have support for 2-button mice. Also on OSX, Alt-Left Mouse Button is translated
		/// to the middle mouse button, which makes it possible to use
		/// GetKey(KeyCode.Alt)/GetMouseButton(0) as an alternative mean to check for middle mouse button presses
		/// </summary>
		/// <param name="buttonId"></param>
		/// <returns>if the button is not being pressed right now but has been pressed and released this frame</returns>
		bool GetMouseButtonUp(int buttonId);

		/// <summary>
		/// Abstraction for <link>UnityEngine.Input.GetMouseButtonDown</link>
		/// True on the first frame that the button was pressed
		/// 
		/// 0 : Left Mouse Button.
		/// 1 : Right Mouse Button.
		/// 2 : Middle mouse button or Shift-Left Mouse Button.
		/// 3 : Control-Left Mouse Button.
		/// 
		/// Alt-Left Mouse Button (OSX only).
		/// On OSX, CTRL-Left Mouse Button is translated to right mouse button, since OSX by default
		/// doesn't have support for 2-button mice. Also on OSX, Alt-Left Mouse Button is translated
		/// to the middle mouse button, which makes it possible to use
		/// GetKey(KeyCode.Alt)/GetMouseButton(0) as an alternative mean to check for middle mouse button presses
		/// </summary>
		/// <param name="buttonId"></param>
		/// <returns>if the mouse is clicked this frame</returns>
		bool GetMouseButtonDown(int buttonId);
		
		/// <summary>
		/// Abstraction for UnityEngine.Input.mousePosition
		/// </summary>
		/// <returns>the current mouse position in pixel coordinates</returns>
		UnityEngine.Vector3 GetMousePosition();
	}
}
