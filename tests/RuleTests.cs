/*
 * Drives a running Unity game from xUnit theories and checks the game's rules and error paths
 * against its observable state: scores, animator triggers, sprites, log text, player state flags,
 * a balancing file on disk and an audio mixer parameter. Each test first puts the scene in a known
 * state with EnterArena, ToCharacterSelect or Setup.Start, then plays scripted commands through
 * Run or Log. It reads results back with Get, Find, Triggered and Has. Tests that change shared
 * settings or files restore them in a finally block, so later tests see the originals.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;
using static H;

/// <summary>
/// The rules and error paths the jobs rest on.
/// </summary>
public class RuleTests
{
    #region Score

    /// <summary>
    /// With attacker 0 nobody knocks Player2, so the drowning is not credited to anyone and
    /// Player2's loss is held at zero. With scoreToWin 1, a single credited kill ends the whole
    /// game instead of the round.
    /// </summary>
    [Theory]
    [InlineData(1, 5, 1, GameStates.RoundEnd, "startHappy")]
    [InlineData(0, 5, 0, GameStates.RoundEnd, "startSad")]
    [InlineData(1, 1, 1, GameStates.GameFinished, "startHappy")]
    public void Score_KillCreditsTheAttackerElseTheVictimLosesHeldAtZero(int attacker, int scoreToWin, int attackerScore, GameStates state, string audience)
    {
        EnterArena(2);
        // The previous threshold is kept so the finally block can put it back even when an
        // assertion fails.
        var old = ScoreToWin(scoreToWin);
        try
        {
            if (attacker != 0)
            {
                Knock(attacker, 2);
            }
            Run("touch Player2 Water");
            Assert.Equal(attackerScore, Score.GetCurrentRoundScore(PlayerID.Player1));
            Assert.Equal(0, Score.GetCurrentRoundScore(PlayerID.Player2));
            Assert.Equal(state, Game.State);
            Assert.True(Triggered("Audience2", audience));
            Run("wait 0.6");
        }
        finally
        {
            ScoreToWin(old);
        }
    }

    /// <summary>
    /// Round 1: player 1 scores. Round 2: player 2 scores (player 1 unchanged) or player 1 drowns
    /// alone (player 1 loses the point).
    /// </summary>
    [Theory]
    [InlineData(2, "AlreadyGained", 1)]
    [InlineData(0, "JustLost", 0)]
    public void Score_PipsShowGainLossAndNoChangeAndTheLeaderWearsTheCrown(int secondKiller, string pip, int score)
    {
        EnterArena(2);
        Assert.Empty(Score.GetLeadingPlayers());
        Assert.False(Crown(1));
        Knock(1, 2);
        // The JustGained pip has not fired 0.4 seconds after the point but has by 0.6, so the pip
        // animation starts within that window.
        Run("touch Player2 Water", "wait 0.4");
        Assert.False(Triggered("P1Point1", "JustGained"));
        Run("wait 0.2");
        Assert.True(Triggered("P1Point1", "JustGained"));
        Assert.True(Triggered("P1Point2", "AlreadyLost"));
        Assert.True(Triggered("P2Point1", "AlreadyLost"));
        Assert.Equal(new[] { PlayerID.Player1 }, Score.GetLeadingPlayers());

        // Waiting out the round end and replaying the intro starts round 2, where the sole leader
        // from round 1 shows the crown.
        Run("wait 4.5");
        Intro();
        Assert.True(Crown(1));
        Assert.False(Crown(2));
        if (secondKiller != 0)
        {
            Knock(secondKiller, 1);
        }
        Run("touch Player1 Water", "wait 0.6");
        Assert.Equal(score, Score.GetCurrentRoundScore(PlayerID.Player1));
        // Whatever happens in round 2, the previous round's score stays 1; only the current score
        // changes.
        Assert.Equal(1, Score.GetLastRoundScore(PlayerID.Player1));
        Assert.True(Triggered("P1Point1", pip));
        Assert.True(Triggered("P1Point2", "AlreadyLost"));
    }

    static bool Crown(int id)
    {
        return ViewPart(id, "Crown_").activeSelf;
    }

    #endregion

    #region CharacterSelect

    /// <summary>
    /// Player 1 picks and moves either after the others' first picks or, with movesFirst, before
    /// them; a first pick searches down from the player's own empty slot.
    /// </summary>
    [Theory]
    [InlineData(2, false, "DPadLeft", "char2 char3")]
    [InlineData(2, false, "DPadLeft DPadLeft", "char1 char3")]
    [InlineData(2, false, "DPadLeft DPadRight", "char4 char3")]
    [InlineData(2, false, "DPadRight", "none char3")]
    [InlineData(4, false, "DPadLeft", "none char3 char2 char1")]
    [InlineData(4, true, "DPadRight DPadRight", "char1 char4 char3 char2")]
    public void CharacterSelect_WalkSkipsTakenCharacters(int pads, bool movesFirst, string moves, string sprites)
    {
        ToCharacterSelect(pads);
        Run("press 1 Action1");
        // The other pads confirm in ascending order from 2, so their first picks come after player
        // 1's first pick.
        var others = Enumerable.Range(2, pads - 1).Select(p => "press " + p + " Action1").ToArray();
        var walk = moves.Split(' ').Select(move => "press 1 " + move).ToArray();
        // movesFirst decides whether player 1's walk happens before or after the others confirm.
        Run(movesFirst ? walk : others);
        Run(movesFirst ? others : walk);
        // The selector sprite names are joined with spaces. For example, with 2 pads and DPadLeft
        // the expected result is player 1 on char2 and player 2 on char3.
        Assert.Equal(sprites, string.Join(" ", Enumerable.Range(1, pads).Select(p => Get<Image>("Selector" + p).overrideSprite.name)));
    }

    [Theory]
    [InlineData(1, false, "One player is not enough to play")]
    [InlineData(2, false, "One Player has not picked a Character")]
    [InlineData(3, false, "Two players cannot have the same character")]
    [InlineData(2, true, "One Player is not ready")]
    [InlineData(4, true, "One or more Players are not ready")]
    public void CharacterSelect_StartIsRefusedUntilAllPickDistinctAndAreReady(int pads, bool othersPick, string line)
    {
        ToCharacterSelect(pads);
        Run("press 1 Action1");
        // Other pads confirm only when othersPick is set; otherwise only player 1 has a character.
        for (int p = 2; othersPick && p <= pads; p++)
        {
            Run("press " + p + " Action1");
        }
        // Pressing Action1 again asks to start. In every case the refusal line is logged,
        // characters are never assigned, and the menu stays on Shelf02.
        var log = Log("press 1 Action1", "wait 1.1");
        Assert.Contains("Player1 Locked down Character", log);
        Assert.Contains(line, log);
        Assert.DoesNotContain("Assigning Characters", log);
        Assert.Equal(MenuState.Shelf02, Get<MainMenuInteractions>("Menu").State);
    }

    #endregion

    /// <summary>
    /// Per these cases, == holds only when every bit of the query is set. For example, Grounded
    /// compared with Grounded|Aiming is false.
    /// </summary>
    [Theory]
    [InlineData(PlayerStates.Grounded | PlayerStates.Aiming, PlayerStates.Aiming, true)]
    [InlineData(PlayerStates.Grounded, PlayerStates.Aiming, false)]
    [InlineData(PlayerStates.Grounded, PlayerStates.Grounded | PlayerStates.Aiming, false)]
    [InlineData(PlayerStates.Grounded | PlayerStates.Aiming, PlayerStates.Grounded | PlayerStates.Aiming, true)]
    public void PlayerState_OperatorsSetUnsetAndTestFlags(PlayerStates set, PlayerStates query, bool expected)
    {
        Setup.Start();
        var state = new PlayerState();
        // Assert.Same shows that + and - change the instance in place and return it, rather than
        // building a new state.
        Assert.Same(state, state + set);
        Assert.Equal(set, state.States);
        Assert.Equal(expected, state == query);
        Assert.Equal(!expected, state != query);
        Assert.Same(state, state - query);
        // Subtraction clears exactly the queried bits, so Grounded|Aiming minus Aiming leaves
        // Grounded.
        Assert.Equal(set & ~query, state.States);
        // Once the queried bits are cleared the query can no longer fully match, so != is always
        // true here.
        Assert.True(state != query);
    }

    #region KnockbackReceiver

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void KnockbackReceiver_DashingCancelsAWaterbombKnockback(bool dashing)
    {
        EnterArena(2);
        // Player 1 throws a waterbomb that hits Player2; the explosion's area is touched
        // separately below.
        Run("press 1 RightBumper", "touch Waterbomb(Clone) Player2");
        if (dashing)
        {
            Run("press 2 LeftBumper");
        }
        // A dash started before the explosion area touches the player means neither knockback nor
        // stun is applied.
        Run("touch BombAoe(Clone) Player2");
        Assert.Equal(!dashing, Has(2, PlayerStates.Knockbacked));
        Assert.Equal(!dashing, Has(2, PlayerStates.Stunned));
        Run("wait 0.3");
        Assert.False(Has(2, PlayerStates.Dashing));
        // After 0.3 seconds the dash is over and the area still exists, yet a dashing hit never
        // turns into a delayed knockback.
        Assert.NotNull(Find("BombAoe(Clone)"));
        Assert.Equal(!dashing, Has(2, PlayerStates.Knockbacked));
    }

    [Theory]
    [InlineData(true, PlayerID.Player1)]
    [InlineData(false, PlayerID.None)]
    public void KnockbackReceiver_LastAttackerIsKeptUntilBackOnTheGround(bool leaveGround, PlayerID afterwards)
    {
        EnterArena(2);
        var receiver = Get<KnockbackReceiver>("Player2");
        Assert.Equal(PlayerID.None, receiver.GetPlayerIdOfLastAttacker());
        // The third argument chooses whether the knock lifts Player2 off the ground; only then is
        // the attacker still remembered after the dash area is gone.
        Knock(1, 2, leaveGround);
        Assert.Equal(PlayerID.Player1, receiver.GetPlayerIdOfLastAttacker());
        Run("wait 0.4");
        Assert.Null(Find("DashAoe(Clone)"));
        Assert.Equal(afterwards, receiver.GetPlayerIdOfLastAttacker());
    }

    #endregion

    /// <summary>
    /// F9 reloads the balancing file: a missing one is written with defaults, an unreadable one
    /// is logged; both give the default values.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("{ not json")]
    public void JsonSaveSystem_MissingOrUnreadableFileGivesDefaults(string contents)
    {
        EnterArena(2);
        var path = Path.Combine(Application.dataPath, "BalancingValues.json");
        // The file is read before it is altered so the finally block can restore the exact
        // original text.
        var original = File.ReadAllText(path);
        try
        {
            if (contents == null)
            {
                File.Delete(path);
            }
            else
            {
                File.WriteAllText(path, contents);
            }
            var log = Log("key F9");
            Assert.Equal(default(BalancingValues), Get<InputToSaveActionParser>("Balancing").BalancingValues);
            Assert.Contains("Error: corrupted save or no save", log);
            // A second error line, other than the corruption message, appears only when a file
            // exists but cannot be parsed.
            var readError = log.Split('\n').Any(l => l.StartsWith("Error: ") && !l.Contains("corrupted"));
            Assert.Equal(contents != null, readError);
            if (contents == null)
            {
                // A missing file is recreated holding the default values, written in formatted
                // JSON.
                Assert.Equal(default(BalancingValues), JsonUtility.FromJson<BalancingValues>(File.ReadAllText(path)));
                Assert.Contains("\"ScoreToWin\": 0", File.ReadAllText(path));
            }
            else
            {
                // An unreadable file is left as it was, not overwritten with defaults.
                Assert.Equal(contents, File.ReadAllText(path));
            }
        }
        finally
        {
            File.WriteAllText(path, original);
        }
    }

    /// <summary>
    /// The expected values match 20 times log10 of the linear value, so 0.5 gives -6.0206 and 1
    /// gives 0. Zero cannot go through the logarithm and maps to -80.
    /// </summary>
    [Theory]
    [InlineData(0.5f, -6.0206f)]
    [InlineData(0f, -80f)]
    [InlineData(1f, 0f)]
    public void OptionsMenu_LinearVolumeIsSetInDecibels(float linear, float decibels)
    {
        Setup.Start();
        Run("send Options OnMusicChange " + linear.ToString(CultureInfo.InvariantCulture));
        // The Options object holds exactly one MonoBehaviour in its hierarchy, and its MasterMixer
        // field is the mixer the slider writes to.
        var mixer = (AudioMixer)Field(Find("Options").GetComponentsInChildren<MonoBehaviour>().Single(), "MasterMixer");
        float value;
        Assert.True(mixer.GetFloat("MusicVolume", out value));
        // Compared to three decimal places, which allows for float rounding in the conversion.
        Assert.Equal(decibels, value, 3);
    }
}
