using System;

namespace Syrinj
{
	/// <summary>
	/// Offers the field's value to injection under a name; no resolver group reads it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ProvidesAttribute : Attribute
	{
		public ProvidesAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
