using System;
using System.Linq;
using UnityEngine;

namespace Player
{
    /*
     * PlayerState
     * Describes the state of a player (flags)
     **/
    [Flags]
    public enum PlayerStates
    {
        /// <summary>
        /// Bit 0 is unused, so zero means no state is set.
        /// </summary>
        MovingInput = (1 << 1), // 2, represents currently supplying move information
		Jumping = (1 << 2), // 4, has jumped off of block and has not touched the ground
		Aiming = (1 << 3), // 8
		Knockbacked = (1 << 4), // 16, has received force from another player's attack
		Grounded = (1 << 5), // 32, is on the ground and able to jump or kick
		Dashing = (1 << 6), // 64, is currently affected by the dash (shoudl not be able to dash)
		Dead = (1 << 7), // 128, has been eliminated and is waiting for respawn
		Freeze = (1 << 8), // 256, is prohibited to move, but not stopped from thinking
		/// <summary>
		/// Moved and Threw are tags marking an action taken, not ongoing states.
		/// </summary>
		Moved = (1 << 9), // 512, a tag that the player has moved
		Threw = (1 << 10), // 1024, a tag that the player has thrown a water balloon
		Stunned = (1 << 11), // 2048, is currently stunned by a waterballoon
    };

    public static class PlayerStateExtensions
    {
        public static PlayerStates SetFlag(this PlayerStates states, PlayerStates flag)
        {
            return states | flag;
        }

        public static PlayerStates UnsetFlag(this PlayerStates states, PlayerStates flag)
        {
            return states & ~flag;
        }

        public static PlayerStates ToggleFlag(this PlayerStates states, PlayerStates flag)
        {
            return states ^ flag;
        }
    }
}
