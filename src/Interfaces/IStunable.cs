/*
 * Contract that stuns an object for a duration given as a float.
 */
using UnityEngine;
namespace Interfaces {
	public interface IStunable {
		void Stun(float duration);
	}
}
