/*
 * Two shape choices, oval or rectangle, and Oval is the default zero value.
 */
namespace InControl
{
	public enum TouchSpriteShape
	{
		Oval,
		Rectangle
	}
}
