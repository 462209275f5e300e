/*
 * Pressed is zero and Released one, so default(ButtonState) reads as Pressed.
 */
namespace XInputDotNetPure
{
	public enum ButtonState
	{
		Pressed = 0,
		Released = 1,
	}
}
