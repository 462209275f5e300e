/*
 * Maps attribute types to the resolvers that fill fields carrying them, keyed by the attribute's
 * exact Type. Default covers all five lookups, GetComponentResolvers only the two that stay on the
 * object and its children, and Empty resolves nothing. Each dictionary holds its own resolver
 * instances.
 */
using System;
using System.Collections.Generic;

namespace Syrinj.Resolvers
{
	public static class ResolverGroups
	{
		public static readonly Dictionary<Type, IResolver> Default = new Dictionary<Type, IResolver>
		{
			{ typeof(GetComponentAttribute), new GetComponentResolver() },
			{ typeof(GetComponentInChildrenAttribute), new GetComponentInChildrenResolver() },
			{ typeof(FindAttribute), new FindResolver() },
			{ typeof(FindWithTagAttribute), new FindWithTagResolver() },
			{ typeof(FindObjectOfTypeAttribute), new FindObjectOfTypeResolver() },
		};

		public static readonly Dictionary<Type, IResolver> GetComponentResolvers = new Dictionary<Type, IResolver>
		{
			{ typeof(GetComponentAttribute), new GetComponentResolver() },
			{ typeof(GetComponentInChildrenAttribute), new GetComponentInChildrenResolver() },
		};

		public static readonly Dictionary<Type, IResolver> Empty = new Dictionary<Type, IResolver>();
	}
}
