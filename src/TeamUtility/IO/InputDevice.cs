/*
 * Distinguishes keyboard-and-mouse input from joystick input.
 */
namespace TeamUtility.IO
{
	public enum InputDevice
	{
		KeyboardAndMouse,
		Joystick
	}
}
