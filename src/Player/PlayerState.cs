/*
 * Wraps the player's PlayerStates flags with operators that the player components use. + and -
 * change flags on the given instance and return that same instance, so both State = State + X and
 * State += X change the shared object. == and != test whether the given flags are set, and throw
 * on a null PlayerState.
 */
using System;
using UnityEngine;

namespace Player
{
    [Serializable]
    public class PlayerState
    {
        [EnumFlag]
        [SerializeField] PlayerStates _playerStates;

        public PlayerStates States {
            get { return _playerStates; }
            set { _playerStates = value; }
        }

        public override string ToString()
        {
            return States.ToString();
        }

        public static PlayerState operator +(PlayerState a, PlayerStates b)
        {
            a.States = a.States.SetFlag(b);
            return a;
        }

        public static PlayerState operator -(PlayerState a, PlayerStates b)
        {
            a.States = a.States.UnsetFlag(b);
            return a;
        }

        public static bool operator !=(PlayerState a, PlayerStates b)
        {
            if (a == null) {
                throw new ArgumentNullException();
            }
            return !a.States.HasFlag(b);
        }
        
        public static bool operator ==(PlayerState a, PlayerStates b)
        {
            if (a == null) {
                throw new ArgumentNullException();
            }
            return a.States.HasFlag(b);
        }
    }
}
