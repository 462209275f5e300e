/*
 * Drives the whole game from the start program. Each test boots a scene through Setup.Start or the
 * shared helpers, feeds it typed commands through Run (pad presses, stick moves, waits, sends and
 * contacts), then checks named scene objects, game state and logged text. Game, Score,
 * PlayerPrefs, the balancing file and the Random seed keep their state from one test to the next.
 * Tests that change a file or a setting therefore restore it in a finally block, and tests that
 * need repeatable choices seed Random first. Command order matters, because most asserts check
 * what a given number of waited seconds has produced.
 */
using System;
using System.IO;
using System.Linq;
using Player;
using Sound;
using Syrinj;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static H;

/// <summary>
/// One test for each job of JOBS.md, run from the start program's scenes on typed commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void J01_AnyPadButtonStartsTheMenu()
    {
        Setup.Start();
        var menu = Get<MainMenuInteractions>("Menu");
        // Plugging in one pad alone leaves the menu in Starting with the overlay canvas off; only
        // a button press moves it on.
        Run("pads 1");
        Assert.Equal(MenuState.Starting, menu.State);
        Assert.False(Get<Canvas>("Overlay").enabled);

        Run("press 1 Action1");
        Assert.True(Get<Animator>("LockerDoor").enabled);
        Assert.Equal(MenuState.Starting, menu.State);
        // The press starts the locker door animation at once, but Shelf01, the overlay and the
        // StartButton selection only appear after the 0.2 s wait.
        Run("wait 0.2");
        Assert.Equal(MenuState.Shelf01, menu.State);
        Assert.True(Get<Canvas>("Overlay").enabled);
        Assert.Same(Find("StartButton"), EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void J02_MenuOptionsCreditsAndQuitWithConfirm()
    {
        Setup.Start();
        var menu = Get<MainMenuInteractions>("Menu");
        Run("pads 1", "press 1 Action1", "wait 0.2", "send Menu GoToOptions");
        Assert.Equal(MenuState.Options, menu.State);
        Assert.True(Find("OptionsPanel").activeSelf);
        Assert.Same(Find("MusicSlider"), EventSystem.current.currentSelectedGameObject);
        // Action2 works as back from Options, Credits and the quit prompt alike, and each time the
        // menu returns to Shelf01.
        Run("press 1 Action2");
        Assert.Equal(MenuState.Shelf01, menu.State);
        Assert.False(Find("OptionsPanel").activeSelf);

        Run("send Menu GoToCredits");
        Assert.Equal(MenuState.Shelf04, menu.State);
        Assert.True(Find("Spotlight").activeSelf);
        Run("press 1 Action2");
        Assert.Equal(MenuState.Shelf01, menu.State);

        // The first QuitGame only opens the ToolTip prompt, so backing out with Action2 must leave
        // QuitRequested false; only QuitGame followed by Action1 sets it.
        Run("send Menu QuitGame");
        Assert.True(Find("ToolTip").activeSelf);
        Run("press 1 Action2");
        Assert.Equal(MenuState.Shelf01, menu.State);
        Assert.False(Find("ToolTip").activeSelf);
        Assert.False(Engine.QuitRequested);

        Run("send Menu QuitGame", "press 1 Action1");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void J03_VolumesAreKeptAndAppliedInDecibels()
    {
        Setup.Start();
        // Calling Setup.Start a second time after setting the sliders checks that the values
        // outlive a restart through PlayerPrefs, not just memory.
        Run("send Options OnMusicChange 0.5", "send Options OnSfxChange 0");
        Setup.Start();
        Run("wait 0.1");
        Assert.Equal(0.5f, Get<Slider>("MusicSlider").value);
        Assert.Equal(0f, Get<Slider>("SfxSlider").value);
        // The expected levels match 20·log10 of the slider value: 0.5 gives 20 × −0.301 = −6.02 dB
        // and 1 gives 0 dB. A value of 0 has no finite logarithm, so it is expected at −80 dB.
        AssertMixer((AudioMixer)Field(Find("Options").GetComponentsInChildren<MonoBehaviour>().Single(), "MasterMixer"), -6.02f, -80f);

        EnterArena(2);
        Assert.Equal(0.5f, Get<Slider>("MusicSlider").value);
        var pause = Get<UI.PauseScreen>("Pause");
        AssertMixer(pause.MasterMixer, -6.02f, -80f);
        // The pause screen in the arena shows the same saved values, and changing them there also
        // writes MusicVolume back to PlayerPrefs.
        Run("send Pause OnMusicChange 1", "send Pause OnSfxChange 1");
        AssertMixer(pause.MasterMixer, 0f, 0f);
        Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
    }

    static void AssertMixer(AudioMixer mixer, float music, float sfx)
    {
        float value;
        Assert.True(mixer.GetFloat("MusicVolume", out value));
        Assert.Equal(music, value, 2);
        Assert.True(mixer.GetFloat("SfxVolume", out value));
        Assert.Equal(sfx, value, 2);
    }

    [Fact]
    public void J04_CharacterSelectPicksConfirmsAndOpensArenaSelect()
    {
        ToCharacterSelect(2);
        var menu = Get<MainMenuInteractions>("Menu");
        // Action2 from character select goes back to Shelf01, so the test re-enters through
        // GoToCharSelect.
        Run("press 1 Action2");
        Assert.Equal(MenuState.Shelf01, menu.State);
        Run("send Menu GoToCharSelect", "press 1 Action1", "press 1 DPadRight", "press 1 DPadRight", "press 2 Action1");
        Assert.Equal("char1", Get<Image>("Selector1").overrideSprite.name);
        Assert.Equal("char4", Get<Image>("Selector2").overrideSprite.name);

        // A second Action1 from player 2 locks the character, logs the lock line and shows Ready2,
        // while Action2 undoes the lock.
        var log = Log("press 2 Action1");
        Assert.Contains("Player2 Locked down Character", log);
        Assert.True(Find("Ready2").activeSelf);
        Run("press 2 Action2");
        Assert.False(Find("Ready2").activeSelf);
        Run("press 1 Action1", "press 2 Action1");
        Assert.True(Find("Ready1").activeSelf && Find("Ready2").activeSelf);
        Assert.Equal(Characters.Green, Game.PlayerToCharacter[PlayerID.Player1]);
        Assert.Equal(Characters.Blue, Game.PlayerToCharacter[PlayerID.Player2]);
        Assert.Equal(2, Game.PlayerToCharacter.Count);
        // Only when both players are ready and 1.1 s have passed does the menu move on to
        // ArenaSelect.
        Run("wait 1.1");
        Assert.Equal(MenuState.ArenaSelect, menu.State);
        Assert.True(Find("ArenaSelect").activeSelf);
    }

    /// <summary>
    /// Arena 1 is expected at build index 2 and arena 2 at build index 3; index 1 is the menu
    /// scene, which stays active while the fade runs.
    /// </summary>
    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 3)]
    public void J05_ArenaSelectLoadsTheArenaOrGoesBack(int arena, int buildIndex)
    {
        Select(2);
        var menu = Get<MainMenuInteractions>("Menu");
        // Action2 in arena select returns to character select on Shelf02, and Action1 plus 1.1 s
        // reopens arena select before the load is sent.
        Run("press 1 Action2");
        Assert.Equal(MenuState.Shelf02, menu.State);
        Assert.True(Find("CharSelect").activeSelf);
        Run("press 1 Action1", "wait 1.1", "send Menu LoadArena0" + arena);
        Assert.True(Find("Fade").activeSelf);
        // The menu scene (index 1) is still active after 0.9 s of fade; the arena takes over only
        // after a further 0.2 s.
        Run("wait 0.9");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Run("wait 0.2");
        Assert.Equal(buildIndex, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void J06_RoundStartPlacesPlayersAndStartsTheMainGame()
    {
        UnityEngine.Random.InitState(3);
        Select(3);
        Run("send Menu LoadArena01", "wait 1.1");
        Assert.Equal(GameStates.RoundBeginn, Game.State);
        Assert.Single(GameObject.FindGameObjectsWithTag("Stage"));
        Assert.Null(Find("Player4"));
        // The round-begin state outlasts a one-second wait; Intro is what brings the game to
        // MainGame with the RoundBeginn banner hidden.
        Run("wait 1");
        Assert.Equal(GameStates.RoundBeginn, Game.State);
        Intro();
        Assert.Equal(GameStates.MainGame, Game.State);
        Assert.False(Find("RoundBeginn").activeSelf);

        var spawns = Find(Stage()).GetComponent<Stage>().GetPlayerSpawnPoints();
        var views = new[] { "View_Blue", "View_Red", "View_Orange" };
        // Players 1 to 3 must each stand within 0.01 of a spawn point and have exactly one view
        // child for their colour, in id order. No plain View child may remain, and each must be
        // mapped to the pad Commands.Pad(id).
        for (int id = 1; id <= 3; id++)
        {
            var player = P(id).transform;
            Assert.Contains(spawns, s => Vector3.Distance(s, player.position) < 0.01f);
            Assert.Single(player.Cast<Transform>(), c => c.name.StartsWith(views[id - 1]));
            Assert.DoesNotContain(player.Cast<Transform>(), c => c.name == "View");
            Assert.Same(Commands.Pad(id), Map(id).Device);
        }
        // Distinct counts 3 only if no two players were placed on the same spawn point.
        Assert.Equal(3, new[] { 1, 2, 3 }.Select(id => P(id).transform.position).Distinct().Count());
    }

    [Fact]
    public void J07_SticksMoveTurnAndAimAndAJumps()
    {
        EnterArena(2);
        var player = P(1).transform;
        var arrows = Find("Player1").GetComponentsInChildren<SpriteRenderer>();
        Assert.All(arrows, r => Assert.False(r.enabled));
        // Right stick (−1, 0) turns the player to a yaw of 270° and puts it in Aiming with the
        // arrow sprites shown; centring the stick clears both.
        Run("stick 1 right -1 0", "wait 0.1");
        Assert.True(Has(1, PlayerStates.Aiming));
        Assert.Equal(270f, player.eulerAngles.y, 1);
        Assert.All(arrows, r => Assert.True(r.enabled));
        Run("stick 1 right 0 0", "wait 0.1");
        Assert.False(Has(1, PlayerStates.Aiming));
        Assert.All(arrows, r => Assert.False(r.enabled));

        var start = player.position;
        // Pushing the left stick to (1, 0) for 0.2 s must move the player more than 0.5 along +x
        // with z unchanged, leaving it facing 90°.
        Run("stick 1 left 1 0", "wait 0.2", "stick 1 left 0 0");
        Assert.True(player.position.x - start.x > 0.5f);
        Assert.Equal(start.z, player.position.z, 3);
        var yaw = player.eulerAngles.y;

        Assert.True(Has(1, PlayerStates.Grounded));
        Run("press 1 Action1");
        Assert.True(Has(1, PlayerStates.Jumping));
        Assert.True(Get<Rigidbody>("Player1").velocity.y > 0);
        Assert.Equal(90f, yaw, 1);

        // Off the stage and fallen beside it, Player2 touches the stage's side at body height.
        Run("part Player2 " + Stage());
        P(2).transform.position = Find(Stage()).transform.position + Vector3.down;
        Run("touch Player2 " + Stage());
        Assert.False(Has(2, PlayerStates.Grounded));
    }

    [Fact]
    public void J08_DashCooldownKnockbackAndOpposedStun()
    {
        EnterArena(2);
        Run("key I");
        Assert.False(Has(1, PlayerStates.Stunned));
        var dash = Get<Dash>("Player1");
        var start = P(1).transform.position;
        Run("press 1 LeftBumper");
        Assert.True(Has(1, PlayerStates.Dashing));
        Assert.True(ViewPart(1, "DashingMovement").activeSelf);
        Run("wait 0.3");
        Assert.False(Has(1, PlayerStates.Dashing));
        // The dash is over within 0.3 s and must have covered between 3 and 3.4 units.
        Assert.InRange(Vector3.Distance(start, P(1).transform.position), 3f, 3.4f);
        Run("wait 1");
        // One second later the cooldown is expected about half done, and the Bar_Full fill may
        // trail it by up to 0.05 but never lead it.
        Assert.InRange(dash.CooldownProgress, 0.4f, 0.6f);
        Assert.InRange(Get<Image>("Bar_Full").fillAmount, dash.CooldownProgress - 0.05f, dash.CooldownProgress);

        var victim = P(1).transform.position;
        Knock(2, 1, false);
        Assert.True(Has(1, PlayerStates.Knockbacked));
        Assert.NotEqual(victim, P(1).transform.position);
        Assert.True(ViewPart(2, "DashingCollision").GetComponent<ParticleSystem>().isPlaying);

        // Separating the players and waiting 2.2 s lets the cooldown reach exactly 1, fills the
        // bar and plays the FullEffect particles.
        Run("part Player2 Player1", "wait 2.2");
        Assert.Equal(1f, dash.CooldownProgress);
        Assert.Equal(1f, Get<Image>("Bar_Full").fillAmount);
        Assert.True(Get<ParticleSystem>("FullEffect").isPlaying);
        // Both players start a dash within the same 0.02 s before touching, so both are expected
        // stunned and an OpposedAoe is spawned.
        Run("hold 1 LeftBumper", "hold 2 LeftBumper", "wait 0.02", "release 1 LeftBumper", "release 2 LeftBumper",
            "touch Player1 Player2");
        Assert.True(Has(1, PlayerStates.Stunned) && Has(2, PlayerStates.Stunned));
        Assert.NotNull(Find("OpposedAoe(Clone)"));
    }

    [Fact]
    public void J09_WaterBombsFlyHitSplashAndCratesRefill()
    {
        EnterArena(2);
        var launcher = Get<WaterbombLauncherControl>("Player1");
        // The throw drops ammunition from 3 to 2, so only the Ammo3 icon receives OnWaterbombLoss.
        Run("press 1 RightBumper");
        var bomb = Find("Waterbomb(Clone)");
        Assert.NotNull(bomb);
        Assert.Equal(2, launcher.Ammunition);
        Assert.True(Triggered("Ammo3", "OnWaterbombLoss"));
        Assert.False(Triggered("Ammo2", "OnWaterbombLoss"));
        var from = bomb.transform.position;
        Run("wait 0.1");
        Assert.True(bomb.transform.position.y > from.y);
        Assert.True(Vector3.Distance(from, bomb.transform.position) > 0.3f);

        var victim = P(2).transform.position;
        // A direct hit removes the bomb, and touching the BombAoe it leaves stuns the victim,
        // knocks it back and moves it.
        Run("touch Waterbomb(Clone) Player2");
        Assert.Null(Find("Waterbomb(Clone)"));
        Run("touch BombAoe(Clone) Player2");
        Assert.True(Has(2, PlayerStates.Stunned) && Has(2, PlayerStates.Knockbacked));
        Assert.NotEqual(victim, P(2).transform.position);

        // After 0.6 s a second throw works; a bomb that lands in Water splashes and is removed,
        // leaving 1 in ammunition.
        Run("wait 0.6", "press 1 RightBumper", "touch Waterbomb(Clone) Water");
        Assert.NotNull(Find("Splash(Clone)"));
        Assert.Null(Find("Waterbomb(Clone)"));
        Assert.Equal(1, launcher.Ammunition);

        // No cooler box exists after 11 s, but one does by 13 s. Picking it up refills ammunition
        // from 1 to 4, so Ammo2 to Ammo4 gain and the box is removed.
        Run("wait 11");
        Assert.Null(Find("CoolerBox(Clone)"));
        Run("wait 2");
        Run("touch CoolerBox(Clone) Player1");
        Assert.Equal(4, launcher.Ammunition);
        Assert.True(Triggered("Ammo2", "OnWaterbombGain") && Triggered("Ammo4", "OnWaterbombGain"));
        Assert.Null(Find("CoolerBox(Clone)"));
    }

    [Fact]
    public void J10_AnEliminationScoresAndEndsTheRound()
    {
        EnterArena(2);
        // The camera position is taken before the kill so the asserts can see the shake move it
        // and, 0.6 s later, put it back.
        var camera = Find("Camera").transform.position;
        Knock(1, 2);
        Run("touch Player2 Water");
        Assert.True(Has(2, PlayerStates.Dead));
        Assert.Equal(1, Score.GetCurrentRoundScore(PlayerID.Player1));
        Assert.Equal(GameStates.RoundEnd, Game.State);
        Assert.NotEqual(camera, Find("Camera").transform.position);
        Assert.True(Find("Killer").activeSelf);
        Assert.Equal("Icon3", Get<Image>("Victim").sprite.name);
        Assert.True(Triggered("Audience1", "startHappy"));
        Assert.Equal(1f, Get<CanvasGroup>("RoundStats").alpha);
        Assert.True(Triggered("P2Point1", "AlreadyLost"));
        Run("wait 0.6");
        Assert.Equal(camera, Find("Camera").transform.position);
        Assert.True(Triggered("P1Point1", "JustGained"));

        // After 4.5 s more, round 2 begins: the headline reads 2, the state is RoundBeginn again
        // and player 2 is alive.
        Run("wait 4.5");
        Assert.Equal(2, Game.Round);
        Assert.Equal(GameStates.RoundBeginn, Game.State);
        Assert.Equal("2", Get<Text>("Headline").text);
        Assert.False(Has(2, PlayerStates.Dead));
    }

    [Theory]
    [InlineData("RestartGame", 2)]
    [InlineData("LoadTitleScreen", 1)]
    public void J11_ReachingScoreToWinEndsTheMatch(string choice, int scene)
    {
        EnterArena(2);
        // ScoreToWin(1) makes a single point win the match; the old value is restored in finally
        // because other tests share it.
        var old = ScoreToWin(1);
        try
        {
            Knock(2, 1);
            Run("touch Player1 Water");
            Assert.Equal(GameStates.GameFinished, Game.State);
            Assert.True(Triggered("Confetti", "startConfetti"));
            // The winner's card comes first, with player 2 and score 1 on Card1 and player 1 with
            // 0 on Card2. Card3 is hidden because only two play.
            Assert.Equal("Player2\nScore: 1", Get<Text>("Card1").text);
            Assert.Equal("win3", Get<Image>("Card1").sprite.name);
            Assert.Equal("Player1\nScore: 0", Get<Text>("Card2").text);
            Assert.Equal("loss4", Get<Image>("Card2").sprite.name);
            Assert.False(Find("Card3").activeSelf);
            Assert.Equal("wintext3", Get<Image>("WinText").sprite.name);
            Assert.True(Voice("win3_"));
            Assert.Equal(0f, Get<CanvasGroup>("MatchStats").alpha);
            Run("wait 5.1");
            Assert.Equal(1f, Get<CanvasGroup>("MatchStats").alpha);

            // RestartGame is expected to reload the arena at index 2 and LoadTitleScreen to open
            // the title at index 1; either way the round resets to 1 and scores to 0.
            Run("send MatchStats " + choice, "wait 0.1");
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(1, Game.Round);
            Assert.Equal(0, Score.GetCurrentRoundScore(PlayerID.Player2));
        }
        finally
        {
            ScoreToWin(old);
        }
    }

    [Fact]
    public void J12_MenuButtonPausesAndResumes()
    {
        EnterArena(3);
        // Pausing sets timeScale to 0, so a 0.2 s push on the left stick must leave the player
        // exactly where it was.
        Run("press 1 Menu");
        Assert.Equal(GameStates.Paused, Game.State);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1f, Get<CanvasGroup>("Pause").alpha);
        var position = P(1).transform.position;
        Run("stick 1 left 1 0", "wait 0.2", "stick 1 left 0 0");
        Assert.Equal(position, P(1).transform.position);

        Run("press 1 Menu");
        Assert.Equal(GameStates.MainGame, Game.State);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Get<CanvasGroup>("Pause").alpha);

        // Leaving for the title while the screen shakes does not stop the next match's shakes.
        Knock(1, 3);
        Run("touch Player3 Water", "press 1 Menu", "send Pause LoadTitleScreen", "wait 0.1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
        EnterArena(2);
        var camera = Find("Camera").transform.position;
        Knock(1, 2);
        Run("touch Player2 Water");
        Assert.NotEqual(camera, Find("Camera").transform.position);
    }

    [Fact]
    public void J13_BalancingFileSavedReloadedAndDeletedByKeys()
    {
        EnterArena(2);
        // The test edits the real BalancingValues.json in the program folder and writes the
        // original text back in finally, whatever fails in between.
        var path = Path.Combine(Application.dataPath, "BalancingValues.json");
        var original = File.ReadAllText(path);
        var parser = Get<InputToSaveActionParser>("Balancing");
        try
        {
            Run("key F12");
            Assert.False(File.Exists(path));
            Assert.Contains("Save Successful", Log("key F5"));
            Assert.Equal(5, JsonUtility.FromJson<BalancingValues>(File.ReadAllText(path)).ScoreToWin);

            // The Replace changes the file only if the original text holds "ScoreToWin": 5 with
            // exactly that spacing; otherwise the file stays as it was.
            File.WriteAllText(path, original.Replace("\"ScoreToWin\": 5", "\"ScoreToWin\": 7"));
            Assert.Contains("Load Successful", Log("key F9"));
            Assert.Equal(7, parser.BalancingValues.ScoreToWin);
            Assert.Equal(10, parser.BalancingValues.PlayerMoveSpeed);
        }
        finally
        {
            File.WriteAllText(path, original);
        }
    }

    [Fact]
    public void J14_MusicAndVoiceLines()
    {
        Setup.Start();
        var menuMusic = Get<AudioSource>("MenuMusic");
        // The menu music opens with menu_start and by 1.1 s has switched to menu_loop, playing and
        // looping.
        Assert.Equal("menu_start", menuMusic.clip.name);
        Run("wait 1.1");
        Assert.Equal("menu_loop", menuMusic.clip.name);
        Assert.True(menuMusic.isPlaying && menuMusic.loop);

        EnterArena(2);
        var music = Find("BattleMusic");
        Assert.Equal("battle_loop", music.GetComponent<AudioSource>().clip.name);
        // Each action is expected to start a voice line: dash4_, throw3_, hit4_ and scored3_, in
        // that order.
        Run("press 1 LeftBumper");
        Assert.True(Voice("dash4_"));
        Run("press 2 RightBumper");
        Assert.True(Voice("throw3_"));
        Run("wait 0.3");
        Knock(2, 1);
        Assert.True(Voice("hit4_"));
        Run("touch Player1 Water");
        Assert.True(Voice("scored3_"));

        // Round 2 must keep the very same BattleMusic object, with only one in Engine.Objects,
        // still on battle_loop; leaving for the title removes it.
        Run("wait 5.1");
        Assert.Equal(2, Game.Round);
        Assert.Same(music, Find("BattleMusic"));
        Assert.Single(Engine.Objects, o => o.name == "BattleMusic");
        Assert.Equal("battle_loop", music.GetComponent<AudioSource>().clip.name);
        Run("send Pause LoadTitleScreen", "wait 0.1");
        Assert.Null(Find("BattleMusic"));
    }

    [Fact]
    public void J15_SceneryWavesKeepsRotationAndShowsThePhone()
    {
        UnityEngine.Random.InitState(5);
        Setup.Start();
        // The clock is checked against the time taken just before the wait, so the following
        // minute is accepted too, in case it ticks over in between.
        var now = DateTime.Now;
        Run("wait 0.1");
        Assert.Contains(Get<Text>("Clock").text, new[] { now.ToString("HH:mm"), now.AddMinutes(1).ToString("HH:mm") });
        Assert.Single(new[] { "Message1", "Message2", "Message3" }, m => Find(m).activeSelf);

        EnterArena(2);
        var mesh = Get<MeshFilter>("Water").mesh;
        var material = Get<MeshRenderer>("Water").material;
        var vertices = mesh.vertices.ToArray();
        var main = material.GetTextureOffset("_MainTex");
        var blend = material.GetTextureOffset("_BlendTex");
        // Within 0.1 s the water mesh must move its vertices and the two texture offsets must
        // scroll in opposite x directions.
        Run("wait 0.1");
        Assert.NotEqual(vertices, mesh.vertices);
        Assert.True(material.GetTextureOffset("_MainTex").x > main.x);
        Assert.True(material.GetTextureOffset("_BlendTex").x < blend.x);

        // Turning the player to 90° must leave the UI object at a yaw of 0°.
        Run("stick 1 right 1 0", "wait 0.1");
        Assert.Equal(90f, P(1).transform.eulerAngles.y, 1);
        Assert.Equal(0f, Find("UI").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void J16_SyrinjFillsMarkedFieldsBeforeUse()
    {
        EnterArena(2);
        var checkedFields = 0;
        // Passing true includes inactive children, so disabled behaviours are checked too. Every
        // field that carries an attribute from SceneInjector's namespace must hold an object.
        foreach (var behaviour in Find("Player1").GetComponentsInChildren<MonoBehaviour>(true))
        {
            foreach (var field in behaviour.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
            {
                if (field.GetCustomAttributes(true).Any(a => a.GetType().Namespace == typeof(SceneInjector).Namespace))
                {
                    Assert.True((UnityEngine.Object)field.GetValue(behaviour), behaviour.GetType().Name + "." + field.Name);
                    checkedFields++;
                }
            }
        }
        // Requiring at least 15 fields keeps an empty search from passing. The stick, throw and
        // dash then run on the filled fields.
        Assert.True(checkedFields >= 15);
        Run("stick 1 left 1 0", "press 1 RightBumper", "press 1 LeftBumper", "wait 0.1");
    }

    [Fact]
    public void J17_UnpluggedPadFreesItsPlayerAndFreePadsGoToTheLowestLivingPlayer()
    {
        UnityEngine.Random.InitState(7);
        Select(4);
        var pad1 = Commands.Pad(1);
        // Pads 4 and 3 are unplugged before the arena loads, so players 3 and 4 start with no
        // mapping.
        Run("unplug 4", "unplug 3");
        Arena(1);
        Assert.Same(pad1, Map(1).Device);
        Assert.Same(Commands.Pad(2), Map(2).Device);
        Assert.Null(Map(3));
        Assert.Null(Map(4));

        // A newly plugged pad goes to player 3, the lowest-numbered living player without a pad,
        // so player 4 stays free.
        Run("pads 1", "wait 0.1");
        Assert.Same(Commands.Pad(3), Map(3).Device);
        Assert.Null(Map(4));

        // Once player 1 dies in Water and 0.6 s pass, its pad is freed and goes to player 4, the
        // only living player still without one.
        Run("touch Player1 Water", "wait 0.6");
        Assert.Null(Map(1));
        Assert.Same(pad1, Map(4).Device);
        Assert.True(P(4).HasInputDevice);

        // Unplugging pad 1 takes it from player 4 again, and the pad that Commands.Pad(1) now
        // returns is the one player 2 holds.
        Run("unplug 1");
        Assert.Null(Map(4));
        Assert.False(P(4).HasInputDevice);
        Assert.Same(Commands.Pad(1), Map(2).Device);
    }
}
