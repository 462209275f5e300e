/*
 * Offers the DashRefill particle system for injection under the key RefillEffect.
 */
using UnityEngine;
using Syrinj;
using Syrinj.Injection;

public class ViewProvider : MonoBehaviour
{
    [Provides("RefillEffect")]
    public ParticleSystem DashRefill;
}
