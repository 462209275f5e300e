/*
 * Contract that sets an object's rotation from a Unity Vector3 direction.
 */
using UnityEngine;
namespace Interfaces {
	public interface IRotatable {
		void SetRotation(Vector3 direction);
	}
}
