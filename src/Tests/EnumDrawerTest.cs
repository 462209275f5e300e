/*
 * Each frame passes one random flag from the low eight bits to ToggleFlag and logs the resulting
 * PlayerStates value.
 */
using UnityEngine;

namespace Tests
{
    public class EnumDrawerTest : MonoBehaviour
    {
        [EnumFlag] public Player.PlayerStates PlayerStates;

        private void Update()
        {
            PlayerStates = Player.PlayerStateExtensions.ToggleFlag(PlayerStates, (Player.PlayerStates) (1 << Random.Range(0, 8)));
            Debug.Log(PlayerStates);
        }
    }
}
