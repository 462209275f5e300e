using System;

namespace Syrinj
{
	/// <summary>
	/// Fills the field with an active scene object carrying the tag, or its component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class FindWithTagAttribute : Attribute
	{
		public FindWithTagAttribute(string tag)
		{
			Tag = tag;
		}

		public string Tag { get; private set; }
	}
}
