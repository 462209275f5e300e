// Stand-in for InControl's InControl.BindingSource (own code): named by BindingSourceListener only.
namespace InControl
{
	public abstract class BindingSource
	{
	}
}
