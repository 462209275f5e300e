/*
 * On Awake, hides every active object tagged View; inactive ones are not found.
 */
using UnityEngine;

public class Round : MonoBehaviour
{
	void Awake ()
	{
	    var views = GameObject.FindGameObjectsWithTag("View");

	    foreach (var view in views)
	    {
	        view.SetActive(false);
	    }
	}
}
