/*
 * Callback signature taking a KeyCode and user data, returning bool.
 */
using UnityEngine;

namespace TeamUtility.IO
{
	public delegate bool KeyScanHandler(KeyCode key, object[] userData);
}
