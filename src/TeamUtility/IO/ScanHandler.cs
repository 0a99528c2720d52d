/*
 * Callback signature that receives one ScanResult and returns bool.
 */
namespace TeamUtility.IO
{
	public delegate bool ScanHandler(ScanResult result);
}
