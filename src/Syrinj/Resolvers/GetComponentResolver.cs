/*
 * Resolves fields with a component on the injected MonoBehaviour's own object, using the
 * attribute's ComponentType or, when that is null, the field's type.
 */
using System;
using Syrinj.Injection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Syrinj.Resolvers
{
	public class GetComponentResolver : IResolver
	{
		#region IResolver

		public object Resolve(Injectable injectable)
		{
			var attribute = (GetComponentAttribute)injectable.Attribute;
			return attribute.ComponentType == null
				? injectable.MonoBehaviour.GetComponent(injectable.Type)
				: injectable.MonoBehaviour.GetComponent(attribute.ComponentType);
		}

		#endregion
	}
}
