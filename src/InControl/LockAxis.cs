/*
 * Lists None, Horizontal and Vertical as the choices of axis to lock.
 */
namespace InControl
{
	public enum LockAxis
	{
		None,
		Horizontal,
		Vertical
	}
}
