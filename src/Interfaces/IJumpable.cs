/*
 * Internal contract, since it has no access modifier, with one parameterless Jump method.
 */
namespace Interfaces {

	interface IJumpable {
		void Jump();
	}
}
