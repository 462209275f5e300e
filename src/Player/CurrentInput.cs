using InControl;
using UnityEngine;
using XInputDotNetPure;

namespace Player
{
    /*
     * CurrentInput
     * State of the joystick inputs
     **/
    public struct CurrentInput
    {
        /// <summary>
        /// WasPressed fields are true only on the frame the press begins.
        /// </summary>
        public bool Button1WasPressed;      // A, X or 1 button

		public bool LeftBumperWasPressed;	// L1 or LB

        public bool RightBumperWasPressed;	// R1 or RB

        public Vector2 LeftStick;		// left analog stick

		/// <summary>
		/// An angle, not a vector, so stick magnitude is lost here.
		/// </summary>
		public float RightStickAngle;         // Angle of the right joystick

        public bool RightStickWasPressed;     // Right joystick button (R3)
        /// <summary>
        /// Stays true for every frame the button is held, unlike RightStickWasPressed.
        /// </summary>
        public bool RightStickIsPressed;

        public bool RightTriggerWasPressed;

        public bool LeftTriggerWasPressed;
    }
}
