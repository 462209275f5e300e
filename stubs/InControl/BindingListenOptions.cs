// Stand-in for InControl's InControl.BindingListenOptions (own code): named by BindingSourceListener only.
namespace InControl
{
	public class BindingListenOptions
	{
	}
}
