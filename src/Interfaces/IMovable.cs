/*
 * Internal contract that takes forward and side movement amounts as two floats.
 */
namespace Interfaces {

	interface IMovable {
		void Move(float forwardMovement, float sideMovement);
	}
}
