/*
 * Finds a GameObject by tag and injects it, or its component of the field's type; gives null when
 * no object is found.
 */
using Syrinj.Injection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Syrinj.Resolvers
{
	public class FindWithTagResolver : IResolver
	{
		#region IResolver

		public object Resolve(Injectable injectable)
		{
			var goTag = ((FindWithTagAttribute)injectable.Attribute).Tag;
			var go = GameObject.FindWithTag(goTag);

			return go == null ? null : (injectable.Type != typeof(GameObject) ? go.GetComponent(injectable.Type) : (Object)go);
		}

		#endregion
	}
}
