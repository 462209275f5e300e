/*
 * Resolves fields by searching the injected MonoBehaviour's object and its children for the
 * attribute's ComponentType, or for the field's type when that is null.
 */
using System;
using Syrinj.Injection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Syrinj.Resolvers
{
	public class GetComponentInChildrenResolver : IResolver
	{
		#region IResolver

		public object Resolve(Injectable injectable)
		{
			var attribute = (GetComponentInChildrenAttribute)injectable.Attribute;
			return attribute.ComponentType == null
				? injectable.MonoBehaviour.GetComponentInChildren(injectable.Type)
				: injectable.MonoBehaviour.GetComponentInChildren(attribute.ComponentType);
		}

		#endregion
	}
}
