/*
 * Directional-pad directions: four straight, four diagonal, plus Any.
 */
namespace TeamUtility.IO
{
	public enum InputDPADButton
	{
		Left,
		Right,
		Up,
		Down,
		Left_Up,
		Right_Up,
		Left_Down,
		Right_Down,
		Any
	}
}
