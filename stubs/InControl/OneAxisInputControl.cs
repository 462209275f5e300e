// Stand-in for InControl's InControl.OneAxisInputControl (own code): a value and its pressed state,
// moved on one frame at a time.
namespace InControl
{
	public class OneAxisInputControl
	{
		const float Threshold = 0.5f;

		bool _lastState;

		public float Value { get; private set; }

		public bool IsPressed { get; private set; }

		public bool WasPressed
		{
			get { return IsPressed && !_lastState; }
		}

		internal void Update(float value)
		{
			_lastState = IsPressed;
			Value = value;
			IsPressed = value > Threshold;
		}
	}
}
