/*
 * Four zero-based player slots, with One through Four mapping to 0 through 3.
 */
namespace XInputDotNetPure
{
	public enum PlayerIndex
	{
		One = 0,
		Two = 1,
		Three = 2,
		Four = 3,
	}
}
