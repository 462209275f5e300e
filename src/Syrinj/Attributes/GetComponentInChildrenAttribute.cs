using System;

namespace Syrinj
{
	/// <summary>
	/// Fills the field with a component of the object or its children; ComponentType, when set,
	/// replaces the field type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class GetComponentInChildrenAttribute : Attribute
	{
		#region Constructors

		public GetComponentInChildrenAttribute()
		{
		}

		public GetComponentInChildrenAttribute(Type componentType)
		{
			ComponentType = componentType;
		}

		#endregion

		public Type ComponentType { get; set; }
	}
}
