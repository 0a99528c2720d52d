/*
 * Names the two directional-pad axes, horizontal and vertical.
 */
namespace TeamUtility.IO
{
	public enum InputDPADAxis
	{
		Horizontal,
		Vertical
	}
}
