using UnityEngine;

namespace Player
{
	/*
	* PlayerID
	* Contains the player id
	**/
	public enum PlayerID
	{
		/// <summary>
		/// None is zero, so a default PlayerID means no player is assigned.
		/// </summary>
		None,
		Player1,
		Player2,
		Player3,
		Player4
	}
}
