/*
 * Unit choice for measurements, percent or pixels, and Percent is the default zero value.
 */
namespace InControl
{
	public enum TouchUnitType
	{
		Percent,
		Pixels
	}
}
