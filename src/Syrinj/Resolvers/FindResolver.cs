/*
 * Finds a GameObject by name and injects it, or its component of the field's type; gives null when
 * no object matches.
 */
using Syrinj.Injection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Syrinj.Resolvers
{
	public class FindResolver : IResolver
	{
		#region IResolver

		public object Resolve(Injectable injectable)
		{
			var goName = ((FindAttribute)injectable.Attribute).GameObjectName;
			var go = GameObject.Find(goName);

			return go == null ? null : (injectable.Type != typeof(GameObject) ? go.GetComponent(injectable.Type) : (Object)go);
		}

		#endregion
	}
}
