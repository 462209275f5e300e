using System;
using UnityEngine;

namespace Syrinj.Injection
{
	/// <summary>
	/// One marked field as a resolver sees it: its attribute, its type and the behaviour holding it.
	/// </summary>
	public class Injectable
	{
		#region Constructors

		public Injectable(Attribute attribute, Type type, MonoBehaviour monoBehaviour)
		{
			Attribute = attribute;
			Type = type;
			MonoBehaviour = monoBehaviour;
		}

		#endregion

		public Attribute Attribute { get; private set; }

		public Type Type { get; private set; }

		public MonoBehaviour MonoBehaviour { get; private set; }
	}
}
