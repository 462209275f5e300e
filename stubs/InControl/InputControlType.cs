// Stand-in for InControl's InControl.InputControlType (own code): the controls a pad has.
namespace InControl
{
	public enum InputControlType
	{
		Action1,
		Action2,
		Action3,
		Action4,
		LeftBumper,
		RightBumper,
		LeftTrigger,
		RightTrigger,
		LeftStickUp,
		LeftStickDown,
		LeftStickLeft,
		LeftStickRight,
		RightStickUp,
		RightStickDown,
		RightStickLeft,
		RightStickRight,
		DPadUp,
		DPadDown,
		DPadLeft,
		DPadRight,
		Menu
	}
}
