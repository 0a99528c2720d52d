/*
 * Callback signature taking an axis index and user data, returning bool.
 */
using UnityEngine;

namespace TeamUtility.IO
{
	public delegate bool AxisScanHandler(int axis, object[] userData);
}
