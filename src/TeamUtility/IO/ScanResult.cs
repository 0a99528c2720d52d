/*
 * One scan outcome: the matching flag plus key, joystick, axis, axis value, mouse axis and user
 * data.
 */
using UnityEngine;

namespace TeamUtility.IO
{
	public struct ScanResult
	{
		public ScanFlags scanFlags;
		public KeyCode key;
		public int joystick;
		public int joystickAxis;
		public float joystickAxisValue;
		public int mouseAxis;
		public object userData;
	}
}
