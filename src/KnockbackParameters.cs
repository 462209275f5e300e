/*
 * Immutable bundle of knockback data that knockback sources hand to KnockbackReceiver; the
 * optional arguments default to no initial knockback and no originating waterbomb area.
 */
using UnityEngine;

public struct KnockbackParameters
{
    private readonly float _force;
    private readonly Vector3 _collisionVector;
	private readonly LayerMask _originalPlayerLayerMask;
	private readonly bool _initialKnockback;
	private readonly WaterbombKnockbackAoe _originator;
    private readonly float _stunDuration;

	public KnockbackParameters(float force, Vector3 collisionVector, LayerMask originalPlayerLayerMask, float stunDuration, bool initialKnockback = false, WaterbombKnockbackAoe originator = null)
	{
        _force = force;
        _collisionVector = collisionVector;
        _originalPlayerLayerMask = originalPlayerLayerMask;
        _stunDuration = stunDuration;
		_initialKnockback = initialKnockback;
		_originator = originator;
    }

    public float Force
    {
        get { return _force; }
    }

    /// <summary>
    /// Point and CollisionVector return the same stored vector. KnockbackReceiver uses it as the
    /// position to push away from in waterbomb knockback and as the push direction in dash
    /// knockback.
    /// </summary>
    public Vector3 Point
    {
        get { return CollisionVector; }
    }

    public Vector3 CollisionVector
    {
        get { return _collisionVector; }
    }

    public LayerMask OriginalPlayerLayerMask
    {
        get { return _originalPlayerLayerMask; }
    }

	public bool InitialKnockback 
	{
		get { return _initialKnockback; }
	}

	public WaterbombKnockbackAoe Originator
	{
		get { return _originator; }
	}

    public float StunDuration
    {
        get { return _stunDuration;  }
    }
}
