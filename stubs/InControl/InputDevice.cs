// Stand-in for InControl's InControl.InputDevice (own code): a named pad with one control per
// InputControlType.
namespace InControl
{
	public class InputDevice
	{
		static readonly InputControlType[] ButtonTypes =
		{
			InputControlType.Action1, InputControlType.Action2, InputControlType.Action3, InputControlType.Action4,
			InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.LeftTrigger, InputControlType.RightTrigger,
			InputControlType.DPadUp, InputControlType.DPadDown, InputControlType.DPadLeft, InputControlType.DPadRight,
			InputControlType.Menu
		};

		readonly InputControl[] _controls = new InputControl[(int)InputControlType.Menu + 1];

		public InputDevice(string name)
		{
			Name = name;
			for (int i = 0; i < _controls.Length; i++)
				_controls[i] = new InputControl();
			AnyButton = new OneAxisInputControl();
		}

		public string Name { get; private set; }

		public OneAxisInputControl AnyButton { get; private set; }

		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl DPadLeft { get { return GetControl(InputControlType.DPadLeft); } }
		public InputControl DPadRight { get { return GetControl(InputControlType.DPadRight); } }
		public InputControl LeftStickLeft { get { return GetControl(InputControlType.LeftStickLeft); } }
		public InputControl LeftStickRight { get { return GetControl(InputControlType.LeftStickRight); } }

		public bool MenuWasPressed
		{
			get { return GetControl(InputControlType.Menu).WasPressed; }
		}

		public InputControl GetControl(InputControlType type)
		{
			// Here every type up to Menu has a live control and a larger type throws, whereas
			// InControl returns InputControl.Null for a control the device lacks.
			return _controls[(int)type];
		}

		/// <summary>
		/// Moves every control on one frame; true when a control was pressed this frame.
		/// </summary>
		internal bool Update()
		{
			var pressed = false;
			foreach (var control in _controls)
			{
				control.Update();
				pressed |= control.WasPressed;
			}

			var anyButton = false;
			foreach (var type in ButtonTypes)
				anyButton |= GetControl(type).IsPressed;
			AnyButton.Update(anyButton ? 1 : 0);
			return pressed;
		}
	}
}
