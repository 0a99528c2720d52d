/*
 * Callback signature taking a PlayerID and returning no value.
 */
namespace TeamUtility.IO
{
	public delegate void RemoteUpdateDelegate(PlayerID playerID);
}
