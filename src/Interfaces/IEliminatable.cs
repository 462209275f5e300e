/*
 * Contract for objects that can be eliminated through a single Eliminate call.
 */
namespace Interfaces {
	public interface IEliminatable {
		void Eliminate();
	}
}
