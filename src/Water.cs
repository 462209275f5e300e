/*
 * Calls Eliminate on anything entering the trigger whose collider's own GameObject has an
 * IEliminatable component.
 */
using Interfaces;
using UnityEngine;

public class Water : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        var eliminatable = other.gameObject.GetComponent<IEliminatable>();
        if (eliminatable != null)
        {
            eliminatable.Eliminate();
        }
    }
}
