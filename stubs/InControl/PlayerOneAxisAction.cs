// Stand-in for InControl's InControl.PlayerOneAxisAction (own code): the type only, nothing creates one.
namespace InControl
{
	public class PlayerOneAxisAction
	{
	}
}
