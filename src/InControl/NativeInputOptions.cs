/*
 * Groups settings as a plain struct: an update rate and two boolean switches.
 */
namespace InControl
{
	public struct NativeInputOptions
	{
		public ushort updateRate;
		public bool enableXInput;
		public bool preventSleep;
	}
}
