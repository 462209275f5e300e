/*
 * Sets the startConfetti animator trigger when the game changes to GameFinished. PlayParticles
 * plays every particle system cached in Awake from this object and its children.
 */
using UnityEngine;

public class ConfettiCanon : MonoBehaviour
{
    ParticleSystem[] _particles;
    Animator _animator;

    void Awake()
    {
        _particles = GetComponentsInChildren<ParticleSystem>();
        _animator = GetComponent<Animator>();
        // The subscription is removed in OnDestroy, so later state changes never reach a destroyed
        // cannon.
        Game.OnStateChanged += HandleGameStateChanged;
    }

    void HandleGameStateChanged(GameStates state)
    {
        if (state == GameStates.GameFinished)
        {
            _animator.SetTrigger("startConfetti");
        }
    }

    public void PlayParticles()
    {
        foreach (var particle in _particles)
        {
            particle.Play();
        }
    }

    void OnDestroy()
    {
        Game.OnStateChanged -= HandleGameStateChanged;
    }
    
        

}
