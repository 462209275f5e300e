/*
 * Tracks the match as static state: the current GameStates value, round number, player count, each
 * player's character and who is still alive. The static constructor runs Reset on first use. When
 * OnPlayerDead leaves at most one player alive during MainGame, EndRound switches to RoundEnd,
 * waits TimeTilReload seconds, and ReloadScene then advances the round and reloads the active
 * scene. RestartGame instead returns to round 1 and resets Score before reloading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

using InControl;

using Player;

public static class Game {

    public const float TimeTilReload = 5.0f;

    static Dictionary<PlayerID, bool> _playerAlive = new Dictionary<PlayerID, bool>();

    static GameStates _state = GameStates.RoundBeginn;
    public static event Action<GameStates> OnStateChanged;

    public static readonly Dictionary<PlayerID, Characters> PlayerToCharacter = new Dictionary<PlayerID, Characters>();

    public static int PlayerCount {
      get;
      private set;
    }

    public static int Round {
      get;
      private set;
    }

    /// <summary>
    /// The setter raises OnStateChanged on every assignment, even when the value is unchanged.
    /// </summary>
    public static GameStates State {
      get {
        return _state;
      }
      set {
        _state = value;
        if (OnStateChanged != null) {
          OnStateChanged(value);
        }
      }
    }

    static Game() {
      Reset();
    }

    public static void Reset() {
      State = GameStates.RoundBeginn;
      // One connected device gives 2 players and six devices give 4.
      PlayerCount = Mathf.Clamp(InputManager.Devices.Count, 2, 4);
      // The map is filled only when empty, so entries from an earlier fill survive later Reset
      // calls. Player 1 gets (Characters)4 = Blue, player 2 Red, player 3 Orange and player 4
      // Green.
      if (PlayerToCharacter.Count == 0) {
        for (int playerId = 1; playerId <= PlayerCount; playerId++) {
          PlayerToCharacter[(PlayerID) playerId] = (Characters) (5 - playerId);
        }
      }
      Round = 1;
      Score.Reset();
      _playerAlive = ResetPlayerAliveDictionary();
    }

    static void NextRound() {
      State = GameStates.RoundBeginn;
      Round++;
      _playerAlive = ResetPlayerAliveDictionary();
      Score.NextRound();
    }
    
    public static void RestartGame() {
      State = GameStates.RoundBeginn;
      Round = 1;
      Score.Reset();
      _playerAlive = ResetPlayerAliveDictionary();
      SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private static Dictionary<PlayerID, bool> ResetPlayerAliveDictionary() {
      Dictionary<PlayerID, bool> alive = new Dictionary<PlayerID, bool>();
      for (int playerId = 1; playerId <= PlayerCount; playerId++) {
        alive[(PlayerID)playerId] = true;
      }
      return alive;
    }

    static IEnumerator EndRound() {
      State = GameStates.RoundEnd;
      yield return new WaitForSeconds(TimeTilReload);
      ReloadScene();
    }

    public static void ReloadScene() {
      NextRound();
      SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    

    public static void OnPlayerDead(PlayerID player) {
      _playerAlive[player] = false;
      if (State == GameStates.MainGame) {
        // With 4 players the round ends once 3 are marked dead; with 2 players the first death
        // ends it.
        var deadPlayers = _playerAlive.Count(x => !x.Value);
        if (deadPlayers >= PlayerCount - 1) {
          // A static class cannot start coroutines itself, so without a StaticCoroutine instance
          // the round is not ended here.
          if (StaticCoroutine.HasInstance) {
            StaticCoroutine.DoCoroutine(EndRound());
          }
        }
      }
    }

    public static void OnPlayerWon(PlayerID player) {
      State = GameStates.GameFinished;
    }

}

public enum Characters
{
    None,
    Green,
    Orange,
    Red,
    Blue
}

public enum GameStates
{
    None,
    RoundBeginn,
    MainGame,
    RoundEnd,
    GameFinished,
    Paused
}

public enum MenuState
{
	Starting,
	Shelf01,
	Shelf02,
	Shelf03,
	Shelf04,
	Quit,
	CharacterSelect,
	ArenaSelect,
	Options
}
