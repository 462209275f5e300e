/*
 * Shakes the main camera with a coroutine hosted by StaticCoroutine, jittering it around its start
 * position until an end time passes. _isShaking stops a second coroutine from starting; a repeat
 * call only moves the end time, and the flag clears when the coroutine completes or a scene
 * unloads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class ScreenShaker
{
    private const float ShakeDuration = 0.5f;
    private const float ShakeStrength = 0.15f;

    private static float _endTime;
    private static bool _isShaking;

    static ScreenShaker()
    {
        // Unloading the scene destroys the coroutine host, so its completion callback never runs.
        SceneManager.sceneUnloaded += scene => OnShakeEnded();
    }

    public static void Shake()
    {
        // Example: a shake at 1.0 s ends at 1.5 s; another call at 1.3 s moves the end to 1.8 s.
        if (_isShaking)
        {
            UpdateEndTime();
            return;
        }

        if (!StaticCoroutine.HasInstance)
        {
            Debug.LogWarning("Can't Shake. No Static Coroutine in Scene.");
            return;
        }

        _isShaking = true;
        StaticCoroutine.DoCoroutine(ShakeScreen(), OnShakeEnded);
    }

    private static void UpdateEndTime()
    {
        _endTime = Time.timeSinceLevelLoad + ShakeDuration;
    }

    private static IEnumerator ShakeScreen()
    {
        var camera = Camera.main;
        var originalPosition = camera.transform.position;

        UpdateEndTime();
        while (Time.timeSinceLevelLoad <= _endTime)
        {
            // Each frame the camera sits 0.15 units from its start position in a random direction.
            var randomOffset = Random.onUnitSphere * ShakeStrength;
            camera.transform.position = originalPosition + randomOffset;

            yield return new WaitForEndOfFrame();
        }

        camera.transform.position = originalPosition;
    }

    private static void OnShakeEnded()
    {
        _isShaking = false;
    }
}
