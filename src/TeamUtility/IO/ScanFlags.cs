/*
 * Bit flags for scan sources; each member has its own bit, so members combine with OR.
 */
using System;

namespace TeamUtility.IO
{
	[Flags]
	public enum ScanFlags
	{
		None			= 0x0,
		Key 			= 0x1 << 1,
		JoystickButton	= 0x1 << 2,
		JoystickAxis	= 0x1 << 3,
		MouseAxis 		= 0x1 << 4
	}
}
