/*
 * Internal contract, since it has no access modifier, with one parameterless Shoot method.
 */
namespace Interfaces {
	interface IShootable {
		void Shoot();
	}
}
