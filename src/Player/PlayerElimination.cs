/*
 * Handles a player being eliminated. Eliminate marks the player Dead, reports the victim and last
 * attacker to Score, shakes the screen, and spawns an elimination effect filled with the same two
 * player IDs.
 */
using UnityEngine;
using Interfaces;
using Syrinj;

namespace Player {
    public class PlayerElimination : MonoBehaviour, IEliminatable
    {
        [GetComponent]
        private PlayerActor _playerActor;
        [GetComponent]
        private KnockbackReceiver _knockbackReceiver;
        public GameObject EliminationEffect;

        public void Eliminate()
        {
            // Assigning rather than adding the flag drops every other flag, such as Dashing or
            // Stunned.
            _playerActor.State.States = PlayerStates.Dead;
            Score.OnPlayerKilledByPlayer(_playerActor.PlayerId, _knockbackReceiver.GetPlayerIdOfLastAttacker());
            ScreenShaker.Shake();
            
            var effect = Instantiate(EliminationEffect, transform.position, Quaternion.identity);
            var elimination = effect.GetComponent<Elimination>();
            elimination.Populate(_playerActor.PlayerId, _knockbackReceiver.GetPlayerIdOfLastAttacker());
        }
    }
}
