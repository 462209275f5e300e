/*
 * Pairs connected input devices with registered PlayerInput components. Registration events keep a
 * list of at most MaxPlayers inputs, sorted by PlayerActor.PlayerId. Each Update gives every
 * unassigned device a new default-bound PlayerActionMap on the first listed input that has no map
 * and is not dead, so lower ids get devices first. Detaching a device clears its player's action
 * map and drops that player from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using InControl;

using Player;

public class InputDeviceAssigner : MonoBehaviour 
{
	const int MaxPlayers = 4;

	PlayerActionMap _inputListener;

	List<PlayerInput> _playerInputs = new List<PlayerInput>();

	/// <summary>
	/// These handlers attach to static events, so OnDestroy must detach them or they would keep
	/// firing on a destroyed component.
	/// </summary>
	void Awake() 
	{
		PlayerInput.RegisterPlayerInput += OnPlayerInputRegister;
		PlayerInput.DeregisterPlayerInput += OnPlayerInputDeregister;

		InputManager.OnDeviceDetached += OnDeviceDetached;

		_inputListener = PlayerActionMap.CreateWithDefaultBindings();
	}

	void OnDestroy()
	{
		PlayerInput.RegisterPlayerInput -= OnPlayerInputRegister;
		PlayerInput.DeregisterPlayerInput -= OnPlayerInputDeregister;

		InputManager.OnDeviceDetached -= OnDeviceDetached;

		_inputListener.Destroy();
	}

	void OnPlayerInputRegister(PlayerInput playerInput)
	{
		// A fifth registration is ignored.
		if (_playerInputs.Count < MaxPlayers)
		{
			_playerInputs.Add(playerInput);
			_playerInputs = _playerInputs.OrderBy(x => x.GetComponent<PlayerActor>().PlayerId).ToList();

		}
	}

	void OnPlayerInputDeregister(PlayerInput playerInput)
	{
		if (_playerInputs.Contains(playerInput))
		{
			_playerInputs.Remove(playerInput);
			_playerInputs = _playerInputs.OrderBy(x => x.GetComponent<PlayerActor>().PlayerId).ToList();
		}
	}

	void Update() 
	{
		TryToAssignInputDevice();
	}

	void TryToAssignInputDevice() 
	{
		foreach (var inputDevice in InputManager.Devices)
		{
			if (IsInputDeviceAssigned(inputDevice))
			{
				continue;
			}
			else
			{
				AssignInputDevice(inputDevice);
			}
		}
	}

	bool IsInputDeviceAssigned(InputDevice inputDevice)
	{
		return GetAssignedPlayerOfDevice(inputDevice) != null;
	}

	PlayerInput GetAssignedPlayerOfDevice(InputDevice inputDevice) 
	{
		if (_playerInputs.Count == 0)
		{
			return null;
		}
		// SingleOrDefault throws InvalidOperationException if two inputs hold maps for the same
		// device.
		return _playerInputs.SingleOrDefault((playerInput1) => IsPlayerInputAssignedToInputDevice(inputDevice, playerInput1));
	}

	static bool IsPlayerInputAssignedToInputDevice(InputDevice inputDevice, PlayerInput playerInput)
	{
		if (playerInput.ActionMap == null)
		{
			return false;
		}
		return playerInput.ActionMap.Device == inputDevice;
	}

	void AssignInputDevice(InputDevice inputDevice) 
	{
		var playerInput = _playerInputs.FirstOrDefault(playerInput1 => playerInput1.ActionMap == null && !playerInput1.IsDead);
		// With no free player the device stays unassigned and is retried next frame.
		if (playerInput == null)
		{
			return;
		}

		var playerActionMap = PlayerActionMap.CreateWithDefaultBindings();
		playerActionMap.Device = inputDevice;
		playerInput.ActionMap = playerActionMap;
	}

	void OnDeviceDetached(InputDevice inputDevice)
	{
		PlayerInput playerInput = GetAssignedPlayerOfDevice(inputDevice);
		if (playerInput != null)
		{
			UnassignInputDeviceFromPlayer(playerInput);
		}
	}

	void UnassignInputDeviceFromPlayer(PlayerInput playerInput)
	{
		// Once out of the list, this input gets no new device until RegisterPlayerInput fires for
		// it again.
		_playerInputs.Remove(playerInput);
		playerInput.ActionMap = null;
	}
}
