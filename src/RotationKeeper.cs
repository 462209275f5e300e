/*
 * Holds chosen world Euler axes at their Awake angles, rebuilding the rotation in LateUpdate so it
 * runs after this frame's Update code has turned the object.
 */
using UnityEngine;

public class RotationKeeper : MonoBehaviour
{
    public bool KeepXRotation;
    public bool KeepYRotation;
    public bool KeepZRotation;

    private float _x;
    private float _y;
    private float _z;

    private void Awake()
    {
        _x = transform.rotation.eulerAngles.x;
        _y = transform.rotation.eulerAngles.y;
        _z = transform.rotation.eulerAngles.z;
    }

    void LateUpdate()
    {
        // A free axis refreshes its stored angle each frame, so locked and free axes combine into
        // one rotation.
        _x = KeepXRotation ? _x : transform.rotation.eulerAngles.x;
        _y = KeepYRotation ? _y : transform.rotation.eulerAngles.y;
        _z = KeepZRotation ? _z : transform.rotation.eulerAngles.z;

        transform.rotation = Quaternion.Euler(_x, _y, _z);
    }
}
