/*
 * Trigger button choices: left, right, plus an Any value.
 */
namespace TeamUtility.IO
{
	public enum InputTriggerButton
	{
		Left,
		Right,
		Any
	}
}
