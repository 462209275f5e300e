using Syrinj.Injection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Syrinj
{
	/// <summary>
	/// Injects every object of the loaded scene; it must be the scene's first object so it wakes
	/// before the scripts that read the fields.
	/// </summary>
	public class SceneInjector : MonoBehaviour
	{
		#region Unity

		void Awake()
		{
			foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
			{
				new GameObjectInjector(root).Inject();
			}
		}

		#endregion
	}
}
