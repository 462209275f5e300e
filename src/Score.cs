/*
 * Static scoreboard with a current and a previous RoundScore. Kill reports go through
 * OnPlayerKilledByPlayer, which changes the current score during the main game, raises events,
 * checks for a winner and then reports the death to Game. NextRound snapshots the current score as
 * the previous one. The statistics screen compares the two through GetState and
 * CalculateScoreOffsetFromLastRound to decide how each score point is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StatisticsScreen = UI.StatisticsScreen;
using UnityEngine;

public static class Score
{
    /// <summary>
    /// Scores of the round being played; kills change them in place.
    /// </summary>
    private static RoundScore _currentRoundScore;
    /// <summary>
    /// Snapshot taken by NextRound; GetState compares against it to find points gained or lost.
    /// </summary>
    private static RoundScore _lastRoundScore;

    static Score()
    {
        Reset();
    }

    public static event Action OnPlayerScored;
    public static event Action OnPlayerSuicide;

    /// <summary>
    /// Outside the main game no score changes, but the win check and the death report still run. A
    /// kill by another player adds one to the killer; a self-kill or a death with no killer takes
    /// one from the victim, never below zero.
    /// </summary>
    public static void OnPlayerKilledByPlayer(Player.PlayerID victim, Player.PlayerID killer)
    {
        if (Game.State == GameStates.MainGame)
        {
            if (victim != killer && killer != Player.PlayerID.None)
            {
                _currentRoundScore.UpScore(killer);
                if (OnPlayerScored != null)
                    OnPlayerScored();

				// The scored voice line is skipped on the winning kill.
				if (! _currentRoundScore.HasPlayerWon() )
					VoiceClips.Instance.PlayRandomScored (Game.PlayerToCharacter[killer]);
            }
            else
            {
                _currentRoundScore.LowerScore(victim);
                if (OnPlayerSuicide != null)
                    OnPlayerSuicide();
            }
        }

        // Runs after suicides and outside the main game too, so any score already at the threshold
        // ends the match here.
        if (_currentRoundScore.HasPlayerWon())
        {
            Game.OnPlayerWon(_currentRoundScore.VictoriousPlayer);
        }

        Game.OnPlayerDead(victim);
    }

    public static void NextRound()
    {
        // RoundScore is a struct holding its dictionary by reference: this copy shares the current
        // dictionary, and CreateNextRoundScore then gives the current score a fresh copy, so later
        // kills leave the snapshot unchanged.
        _lastRoundScore = _currentRoundScore;
        _currentRoundScore = _currentRoundScore.CreateNextRoundScore();
    }

    public static void Reset()
    {
        _currentRoundScore = new RoundScore(Game.Round);
        _lastRoundScore = new RoundScore(0);
    }

    public static int GetCurrentRoundScore(Player.PlayerID player)
    {
        return _currentRoundScore.GetPlayerScore(player);
    }

    public static int GetLastRoundScore(Player.PlayerID player)
    {
        return _lastRoundScore.GetPlayerScore(player);
    }

    /// <summary>
    /// Places one score point against the player's previous and current score. With last 2 and
    /// current 3, point 3 is JustGained, point 2 AlreadyGained and point 4 AlreadyLost; with last 3
    /// and current 2, point 3 is JustLost.
    /// </summary>
    public static ScorePointStates GetState(StatisticsScreen.ScorePoint scorePoint)
    {
        if (IsScoreUnchanged(scorePoint))
        {
            return HandleScoreUnchanged(scorePoint);
        }

        if (IsScoreIncreased(scorePoint))
        {
            return HandleScoreIncrease(scorePoint);
        }

        if (IsScoreDecreased(scorePoint))
        {
            return HandleScoreDecrease(scorePoint);
        }

        return ScorePointStates.None;
    }

    private static bool IsScoreUnchanged(StatisticsScreen.ScorePoint scorePoint)
    {
        return _currentRoundScore[scorePoint.Player] == _lastRoundScore[scorePoint.Player];
    }

    private static ScorePointStates HandleScoreUnchanged(StatisticsScreen.ScorePoint scorePoint)
    {
        if (scorePoint.ScorePointValue > _currentRoundScore[scorePoint.Player])
        {
            return ScorePointStates.AlreadyLost;
        }
        else
        {
            return ScorePointStates.AlreadyGained;
        }
    }

    private static bool IsScoreIncreased(StatisticsScreen.ScorePoint scorePoint)
    {
        return _currentRoundScore[scorePoint.Player] > _lastRoundScore[scorePoint.Player];
    }

    private static ScorePointStates HandleScoreIncrease(StatisticsScreen.ScorePoint scorePoint)
    {
        if (scorePoint.ScorePointValue > _currentRoundScore[scorePoint.Player])
        {
            return ScorePointStates.AlreadyLost;
        }
        else if (scorePoint.ScorePointValue > _lastRoundScore[scorePoint.Player])
        {
            return ScorePointStates.JustGained;
        }
        else
        {
            return ScorePointStates.AlreadyGained;
        }
    }

    private static bool IsScoreDecreased(StatisticsScreen.ScorePoint scorePoint)
    {
        return _currentRoundScore[scorePoint.Player] < _lastRoundScore[scorePoint.Player];
    }

    /// <summary>
    /// Points above the old score were never reached, and points at or below the new score are
    /// still held.
    /// </summary>
    private static ScorePointStates HandleScoreDecrease(StatisticsScreen.ScorePoint scorePoint)
    {
        if (scorePoint.ScorePointValue > _lastRoundScore[scorePoint.Player])
        {
            return ScorePointStates.AlreadyLost;
        }
        else if (scorePoint.ScorePointValue > _currentRoundScore[scorePoint.Player])
        {
            return ScorePointStates.JustLost;
        }
        else
        {
            return ScorePointStates.AlreadyGained;
        }
    }

    /// <summary>
    /// Distance from last round's score, e.g. point 5 with last score 2 gives 3.
    /// </summary>
    public static int CalculateScoreOffsetFromLastRound(StatisticsScreen.ScorePoint scorePoint)
    {
        return Mathf.Abs(scorePoint.ScorePointValue - _lastRoundScore[scorePoint.Player]);
    }

    public static Player.PlayerID GetVictoriousPlayer()
    {
        return _currentRoundScore.VictoriousPlayer;
    }

    public static IEnumerable<Player.PlayerID> GetLeadingPlayers()
    {
        return _currentRoundScore.LeadingPlayers;
    }

    /// <summary>
    /// Every table holds exactly the four player IDs from construction, so an indexer lookup for
    /// any other ID, such as None, throws KeyNotFoundException.
    /// </summary>
    private struct RoundScore
    {
        private readonly int _round;
        private readonly Dictionary<Player.PlayerID, int> _playerScores;

        public RoundScore(int round)
        {
            _round = round;
            _playerScores = new Dictionary<Player.PlayerID, int>()
            {
                {Player.PlayerID.Player1, 0},
                {Player.PlayerID.Player2, 0},
                {Player.PlayerID.Player3, 0},
                {Player.PlayerID.Player4, 0}
            };
        }

        /// <summary>
        /// Copies the four scores into a new dictionary and advances the round number by one.
        /// </summary>
        private RoundScore(RoundScore oldScore)
        {
            _round = oldScore.Round + 1;
            _playerScores = new Dictionary<Player.PlayerID, int>()
            {
                {Player.PlayerID.Player1, oldScore.GetPlayerScore(Player.PlayerID.Player1)},
                {Player.PlayerID.Player2, oldScore.GetPlayerScore(Player.PlayerID.Player2)},
                {Player.PlayerID.Player3, oldScore.GetPlayerScore(Player.PlayerID.Player3)},
                {Player.PlayerID.Player4, oldScore.GetPlayerScore(Player.PlayerID.Player4)}
            };
        }

        public int Round
        {
            get { return _round; }
        }

        public void UpScore(Player.PlayerID playerId)
        {
            _playerScores[playerId]++;
        }

        public void LowerScore(Player.PlayerID playerId)
        {
            _playerScores[playerId] = Mathf.Max(0, _playerScores[playerId] - 1);
        }

        public int GetPlayerScore(Player.PlayerID playerId)
        {
            return _playerScores[playerId];
        }

        public RoundScore CreateNextRoundScore()
        {
            return new RoundScore(this);
        }

        public int this[Player.PlayerID player]
        {
            get { return _playerScores[player]; }
        }

        public bool HasPlayerWon()
        {
            return _playerScores.Any(x => x.Value >= BalancingValuesManager.BalancingValues.ScoreToWin);
        }

        public Player.PlayerID VictoriousPlayer
        {
            get
            {
                // Single needs exactly one player at or above ScoreToWin and throws otherwise, so
                // callers check HasPlayerWon first.
                return _playerScores
                        .Where(x => x.Value >= BalancingValuesManager.BalancingValues.ScoreToWin)
                        .Select(x => x.Key)
                        .Single();
            }
        }

        public IEnumerable<Player.PlayerID> LeadingPlayers
        {
            get
            {
                var maxScore = _playerScores.Max(x => x.Value);
                if (maxScore == 0)
                    return Enumerable.Empty<Player.PlayerID>();

                // All players tied at the maximum are returned, e.g. scores 2, 2, 1, 0 give two
                // leaders; the query runs lazily, when enumerated.
                return _playerScores
                    .OrderByDescending(x => x.Value)
                    .TakeWhile(x => x.Value == maxScore)
                    .Select(x => x.Key);
            }
        }
    }
}
