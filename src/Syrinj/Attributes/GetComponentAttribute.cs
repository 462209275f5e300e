using System;

namespace Syrinj
{
	/// <summary>
	/// Fills the field with a component of the same object; ComponentType, when set, replaces the
	/// field type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class GetComponentAttribute : Attribute
	{
		#region Constructors

		public GetComponentAttribute()
		{
		}

		public GetComponentAttribute(Type componentType)
		{
			ComponentType = componentType;
		}

		#endregion

		public Type ComponentType { get; set; }
	}
}
