/*
 * Three button states: pressed, released and held.
 */
namespace TeamUtility.IO
{
	public enum InputState
	{
		Pressed,
		Released,
		Held
	}
}
