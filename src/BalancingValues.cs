/*
 * Groups gameplay tuning values for movement, water bombs, dashes, throws, knockback areas and the
 * winning score. As a serializable struct it can be stored and edited as a field in Unity's
 * inspector, and assigning it copies every value.
 */
using System;

[Serializable]
public struct BalancingValues
{
    public int PlayerMoveSpeed;
    public int PlayerJumpForce;
    public int WaterbombAmmunition;
    public int WaterbombStartHeight;
    public int WaterbombSpeed;
    public float WaterbombKnockbackRadius;
    public int WaterbombKnockbackForce;
    public float WaterbombKnockbackAoeDistancePerSecond;
    public float WaterbombKnockbackAoeRadius;
    public float WaterbombKnockbackAoeLifetime;


    public float DashSpeed;
    public float DashDistance;

    public float ThrowAngle;
    public float ThrowForce;
    public float ThrowDistance;

    public float DashKnockbackAoeDistancePerSecond;
    public float DashKnockbackAoeRadius;
    public float DashKnockbackAoeLifetime;
    public float DashCooldownTime;

    public float DashStunDuration;

    /// <summary>
    /// The opposed dash knockback area has its own three settings, separate from the dash knockback
    /// area above.
    /// </summary>
    public float DashOpposedKnockbackAoeDistancePerSecond;
    public float DashOpposedKnockbackAoeRadius;
    public float DashOpposedKnockbackAoeLifetime;

    public int ScoreToWin;
}
