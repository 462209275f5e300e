/*
 * Short-lived spherical trigger whose radius and lifetime come from the balancing values; it
 * pushes each knockbackable collider inside it except on the spawning player's layer, and destroys
 * itself once its age passes the lifetime.
 */
using Interfaces;
using UnityEngine;

public sealed class WaterbombKnockbackAoe : MonoBehaviour
{
    private float _lifetime;
    private float _age;

    /// <summary>
    /// Read only during knockback, so setting it after instantiation, when Awake has run, is
    /// enough.
    /// </summary>
    private LayerMask _originalPlayerLayerMask = 0;

    public LayerMask OriginalPlayerLayerMask
    {
        set { _originalPlayerLayerMask = value; }
    }

    private void Awake()
    {
        _lifetime = BalancingValuesManager.BalancingValues.WaterbombKnockbackAoeLifetime;
        GetComponent<SphereCollider>().radius = BalancingValuesManager.BalancingValues.WaterbombKnockbackAoeRadius;
    }

    private void Update()
    {
        _age += Time.deltaTime;
        if (_age > _lifetime)
        {
            Destroy(gameObject);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        DealKnockback(other);
    }

    /// <summary>
    /// Stay repeats the knockback on each physics step while the collider remains inside.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        DealKnockback(other);
    }

    private void DealKnockback(Collider other)
    {
        if (other.gameObject.layer == _originalPlayerLayerMask)
        {
            //no knockback to original player
            return;
        }

        var knockbackable = other.gameObject.GetComponent<IKnockbackable>();
        if (knockbackable != null)
        {
            // Remaining time is lifetime minus age, e.g. 0.5 s lifetime at age 0.2 s gives 0.3 s.
            knockbackable.ReceiveWaterbombKnockback(new KnockbackParameters(
                BalancingValuesManager.BalancingValues.WaterbombKnockbackAoeDistancePerSecond,
                transform.position,
                _originalPlayerLayerMask,
                Mathf.Abs(_lifetime - _age),
                false,
                this)
            );
        }
    }
}
