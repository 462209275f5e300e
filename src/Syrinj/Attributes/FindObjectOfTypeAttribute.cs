using System;

namespace Syrinj
{
	/// <summary>
	/// Fills the field with the first scene object of the type; ComponentType, when set, replaces
	/// the field type.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class FindObjectOfTypeAttribute : Attribute
	{
		#region Constructors

		public FindObjectOfTypeAttribute()
		{
		}

		public FindObjectOfTypeAttribute(Type componentType)
		{
			ComponentType = componentType;
		}

		#endregion

		public Type ComponentType { get; set; }
	}
}
