/*
 * Hides every message object at Start, then shows one chosen at random.
 */
using UnityEngine;

public class SmartphoneMessenger : MonoBehaviour {

    public GameObject[] message;

    private void Start () 
	{
        for (int i = 0; i < message.Length; i++)
        {
          message[i].SetActive(false);
        }
        if (message.Length == 0) return;
        // Integer Random.Range excludes message.Length, so n is always a valid index.
        int n = Random.Range(0, message.Length);
        message[n].SetActive(true);
    }
	
}
