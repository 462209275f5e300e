// Stand-in for InControl's InControl.PlayerAction (own code): the strongest of its bound controls
// on the set's Device.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public class PlayerAction : OneAxisInputControl
	{
		readonly List<InputControlType> _bindings = new List<InputControlType>();

		internal PlayerAction()
		{
		}

		public void AddDefaultBinding(InputControlType control)
		{
			_bindings.Add(control);
		}

		internal void Update(InputDevice device)
		{
			var value = 0f;
			if (device != null)
			{
				foreach (var binding in _bindings)
					value = Mathf.Max(value, device.GetControl(binding).Value);
			}
			Update(value);
		}
	}
}
