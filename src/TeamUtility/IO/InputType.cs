/*
 * Seven binding kinds, covering buttons, mouse, digital, analog and remote inputs.
 */
namespace TeamUtility.IO
{
	public enum InputType
	{
		Button,
		MouseAxis,
		DigitalAxis,
		AnalogAxis,
		RemoteAxis,
		RemoteButton,
		AnalogButton
	}
}
