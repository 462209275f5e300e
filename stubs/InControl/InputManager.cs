// Stand-in for InControl's InControl.InputManager (own code): the attached pads, the last pressed
// one, and the per-frame update the Unity stand-in runs first in every frame.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
	public static class InputManager
	{
		static readonly List<InputDevice> _devices = new List<InputDevice>();
		static readonly InputDevice _nullDevice = new InputDevice("None");

		internal static readonly List<PlayerActionSet> ActionSets = new List<PlayerActionSet>();

		public static event Action<InputDevice> OnDeviceDetached;

		public static ReadOnlyCollection<InputDevice> Devices { get; } = _devices.AsReadOnly();

		/// <summary>
		/// The pad pressed last; a device that reads nothing before any press.
		/// </summary>
		public static InputDevice ActiveDevice { get; private set; } = _nullDevice;

		public static bool AnyKeyIsPressed
		{
			get { return UnityEngine.Input.anyKey; }
		}

		public static void AttachDevice(InputDevice device)
		{
			_devices.Add(device);
		}

		public static void DetachDevice(InputDevice device)
		{
			if (!_devices.Remove(device))
				return;
			if (ActiveDevice == device)
				ActiveDevice = _nullDevice;
			if (OnDeviceDetached != null)
				OnDeviceDetached(device);
		}

		internal static void Tick()
		{
			foreach (var device in _devices)
			{
				if (device.Update())
					ActiveDevice = device;
			}

			foreach (var actionSet in ActionSets)
				actionSet.Update();
		}
	}
}
