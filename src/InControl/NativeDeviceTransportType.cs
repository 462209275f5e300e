/*
 * Transport kinds are stored as ushort, and Unknown is the default zero value.
 */
namespace InControl
{
	public enum NativeDeviceTransportType : ushort
	{
		Unknown,
		USB,
		Bluetooth
	}
}
