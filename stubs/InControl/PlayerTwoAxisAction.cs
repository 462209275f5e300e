// Stand-in for InControl's InControl.PlayerTwoAxisAction (own code): a stick made of four half-axis
// actions.
using UnityEngine;

namespace InControl
{
	public class PlayerTwoAxisAction
	{
		const float DeadZone = 0.2f;

		readonly PlayerAction _negativeX;
		readonly PlayerAction _positiveX;
		readonly PlayerAction _negativeY;
		readonly PlayerAction _positiveY;
		float _x;
		float _y;
		bool _lastState;

		internal PlayerTwoAxisAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
		{
			_negativeX = negativeX;
			_positiveX = positiveX;
			_negativeY = negativeY;
			_positiveY = positiveY;
		}

		public bool IsPressed { get; private set; }

		public bool WasPressed
		{
			get { return IsPressed && !_lastState; }
		}

		/// <summary>
		/// Degrees clockwise from up: 0 up, 90 right, 0..360.
		/// </summary>
		public float Angle
		{
			get
			{
				var angle = Mathf.Atan2(_x, _y) * Mathf.Rad2Deg;
				return angle < 0 ? angle + 360 : angle;
			}
		}

		public static implicit operator Vector2(PlayerTwoAxisAction action)
		{
			return new Vector2(action._x, action._y);
		}

		internal void Update()
		{
			_lastState = IsPressed;
			_x = _positiveX.Value - _negativeX.Value;
			_y = _positiveY.Value - _negativeY.Value;
			IsPressed = Mathf.Sqrt(_x * _x + _y * _y) > DeadZone;
		}
	}
}
