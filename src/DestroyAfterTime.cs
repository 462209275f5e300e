/*
 * Destroys its GameObject TimeTilDestruction seconds after Start runs.
 */
using System.Collections;
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
	public float TimeTilDestruction;

	IEnumerator Start ()
	{
		yield return new WaitForSeconds(TimeTilDestruction);
		Destroy(gameObject);
	}
}
