/*
 * Resolves FindObjectOfType fields with a scene-wide search for the attribute's ComponentType,
 * falling back to the field's type when that is null.
 */
using System;
using Syrinj.Injection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Syrinj.Resolvers
{
	public class FindObjectOfTypeResolver : IResolver
	{
		#region IResolver

		public object Resolve(Injectable injectable)
		{
			var attribute = (FindObjectOfTypeAttribute)injectable.Attribute;
			return attribute.ComponentType == null ? Object.FindObjectOfType(injectable.Type) : Object.FindObjectOfType(attribute.ComponentType);
		}

		#endregion
	}
}
