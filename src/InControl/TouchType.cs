/*
 * Kinds of touch source, and Direct is the default zero value.
 */
namespace InControl
{
	public enum TouchType
	{
		Direct,
		Indirect,
		Stylus,
		Mouse
	}
}
