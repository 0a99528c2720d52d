/*
 * Identifies either the left or the right trigger axis.
 */
namespace TeamUtility.IO
{
	public enum InputTriggerAxis
	{
		Left,
		Right
	}
}
