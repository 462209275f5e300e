using System;

namespace Syrinj
{
	/// <summary>
	/// Fills the field with the active scene object of that name, or its component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class FindAttribute : Attribute
	{
		public FindAttribute(string gameObjectName)
		{
			GameObjectName = gameObjectName;
		}

		public string GameObjectName { get; private set; }
	}
}
