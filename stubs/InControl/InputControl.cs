// Stand-in for InControl's InControl.InputControl (own code): one control of a pad; the driver sets
// its raw value, which the next frame reads.
namespace InControl
{
	public class InputControl : OneAxisInputControl
	{
		float _raw;

		public void SetValue(float raw)
		{
			_raw = raw;
		}

		internal void Update()
		{
			Update(_raw);
		}
	}
}
