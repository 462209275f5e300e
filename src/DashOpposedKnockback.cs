/*
 * A dash knockback area that reads the opposed-dash lifetime, radius and push speed from the
 * balancing values in place of the normal ones.
 */
using UnityEngine;

public sealed class DashOpposedKnockback : DashKnockbackAoe
{
    protected override void Awake()
    {
        Lifetime = BalancingValuesManager.BalancingValues.DashOpposedKnockbackAoeLifetime;
        GetComponent<SphereCollider>().radius = BalancingValuesManager.BalancingValues.DashOpposedKnockbackAoeRadius;
        DashKnockbackAoeDistancePerSecond =
            BalancingValuesManager.BalancingValues.DashOpposedKnockbackAoeDistancePerSecond;
    }
}
