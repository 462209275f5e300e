/*
 * Lets static code run coroutines on a scene MonoBehaviour; the latest Awake becomes the host, and
 * DoCoroutine needs one, which HasInstance reports.
 */
using System;
using System.Collections;
using UnityEngine;

public sealed class StaticCoroutine : MonoBehaviour
{
    private static StaticCoroutine Instance { get; set; }

    public static bool HasInstance
    {
        get { return Instance != null; }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public static void DoCoroutine(IEnumerator coroutine, Action onCompleteCallback = null)
    {
        Instance.StartCoroutine(Instance.Perform(coroutine, onCompleteCallback));
    }

    private IEnumerator Perform(IEnumerator coroutine, Action onCompleteCallback = null)
    {
        // The callback runs only after the inner coroutine finishes.
        yield return StartCoroutine(coroutine);

        if (onCompleteCallback != null)
            onCompleteCallback();
    }
}
