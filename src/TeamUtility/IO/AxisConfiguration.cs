using UnityEngine;

namespace TeamUtility.IO
{
	/// <summary>
	/// One named input. A Button reads its positive or altPositive key; an AnalogAxis reads its
	/// positive and negative keys, else the raw axis of the joystick, flipped when inverted.
	/// </summary>
	public class AxisConfiguration
	{
		public string name;
		public InputType type;
		public KeyCode positive;
		public KeyCode negative;
		public KeyCode altPositive;
		public int joystick;
		public int axis;
		public bool invert;

		public AxisConfiguration Clone()
		{
			return (AxisConfiguration)MemberwiseClone();
		}
	}
}
