/*
 * Kinds of input event: axis, button or key.
 */
namespace TeamUtility.IO
{
	public enum InputEventType
	{
		Axis,
		Button,
		Key
	}
}
