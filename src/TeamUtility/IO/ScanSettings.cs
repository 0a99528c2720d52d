/*
 * Scan options: source flags, optional joystick, timeout, cancel button and user data.
 */
namespace TeamUtility.IO
{
	public struct ScanSettings
	{
		public ScanFlags scanFlags;
		public int? joystick;
		public float timeout;
		public string cancelScanButton;
		public object userData;
	}
}
