using System;
using System.Reflection;
using Syrinj.Resolvers;
using UnityEngine;

namespace Syrinj.Injection
{
	/// <summary>
	/// Fills the marked fields of every MonoBehaviour on the object and its children, inactive ones
	/// too, through the default resolvers.
	/// </summary>
	public class GameObjectInjector
	{
		// DeclaredOnly with a walk up the base types, since private fields of a base class are not
		// returned for the derived type.
		const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		readonly GameObject _gameObject;

		#region Constructors

		public GameObjectInjector(GameObject gameObject)
		{
			_gameObject = gameObject;
		}

		#endregion

		public void Inject()
		{
			foreach (var monoBehaviour in _gameObject.GetComponentsInChildren<MonoBehaviour>(true))
			{
				for (var type = monoBehaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
				{
					foreach (var field in type.GetFields(FieldFlags))
					{
						InjectField(monoBehaviour, field);
					}
				}
			}
		}

		static void InjectField(MonoBehaviour monoBehaviour, FieldInfo field)
		{
			foreach (Attribute attribute in field.GetCustomAttributes(false))
			{
				IResolver resolver;
				if (ResolverGroups.Default.TryGetValue(attribute.GetType(), out resolver))
				{
					field.SetValue(monoBehaviour, resolver.Resolve(new Injectable(attribute, field.FieldType, monoBehaviour)));
				}
			}
		}
	}
}
