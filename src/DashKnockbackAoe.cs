/*
 * A short-lived sphere trigger that pushes IKnockbackable objects while they overlap it, marking
 * the first overlap as the initial knockback. Its lifetime, radius and push speed come from the
 * balancing values. The push direction is the reverse of the first contact normal of
 * OriginalCollision, so that property must be set before any overlap.
 */
using Interfaces;
using UnityEngine;

public class DashKnockbackAoe : MonoBehaviour
{
    protected float Lifetime;

    private float _age;
    private LayerMask _originalPlayerLayerMask;

    public LayerMask OriginalPlayerLayerMask
    {
        set { _originalPlayerLayerMask = value; }
    }

    private Collision _originalCollision;

    public Collision OriginalCollision
    {
        set { _originalCollision = value; }
    }

    protected float DashKnockbackAoeDistancePerSecond;

    protected virtual void Awake()
    {
        Lifetime = BalancingValuesManager.BalancingValues.DashKnockbackAoeLifetime;
        GetComponent<SphereCollider>().radius = BalancingValuesManager.BalancingValues.DashKnockbackAoeRadius;
        DashKnockbackAoeDistancePerSecond =
            BalancingValuesManager.BalancingValues.DashKnockbackAoeDistancePerSecond;
        SelfDestructIfLifetimeOver();
    }

    void Start()
    {
        SelfDestructIfLifetimeOver();
    }

    // Update is called once per frame
    void Update()
    {
        SelfDestructIfLifetimeOver();
    }


    private void SelfDestructIfLifetimeOver()
    {
        // Awake, Start and every Update each add Time.deltaTime, so the first frame can be counted
        // twice. With Lifetime 0.5 and 0.1 second frames, the object is destroyed once its age
        // passes 0.5.
        _age = _age + Time.deltaTime;
        if (_age > Lifetime)
        {
            Destroy(gameObject);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        DealKnockback(other, true);
    }

    public void OnTriggerStay(Collider other)
    {
        DealKnockback(other);
    }

    private void DealKnockback(Collider other, bool initialKnockback = false)
    {
        if (other.gameObject.layer == _originalPlayerLayerMask)
        {
            return;
        }
        
        var knockbackable = other.gameObject.GetComponent<IKnockbackable>();
        if (knockbackable != null)
        {
            // The direction is fixed by the dash collision, not by the target's position. The stun
            // duration is read from the balancing values on every call.
            var knockbackParameters = new KnockbackParameters(DashKnockbackAoeDistancePerSecond,
                _originalCollision.contacts[0].normal *-1, _originalPlayerLayerMask, BalancingValuesManager.BalancingValues.DashStunDuration, initialKnockback);
            knockbackable.ReceiveDashKnockback(knockbackParameters);
        }
    }
}
