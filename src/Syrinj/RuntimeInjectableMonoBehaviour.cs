using Syrinj.Injection;
using UnityEngine;

namespace Syrinj
{
	/// <summary>
	/// RuntimeInjectableMonoBehaviour injects all View/MonoBehaviour-Fields marked attributes of classes deriving from it. 
	/// </summary>
	public class RuntimeInjectableMonoBehaviour : MonoBehaviour
	{
		#region Unity

		/// <summary>
		/// Overrides must call base.Awake, otherwise injection never runs.
		/// </summary>
		public virtual void Awake()
		{
			new GameObjectInjector(gameObject).Inject();
		}

		#endregion
	}
}
