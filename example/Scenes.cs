/*
 * Builds the objects of the title and arena scenes and the per-character view assets, and fills
 * each component's fields either by plain assignment or through Set. The helpers make named
 * objects and placeholder clips, sprites and audio sources. Views registers assets with Resources,
 * Title and Arena build whole scenes, and Crate, Stage, Points and Player build the parts Arena
 * needs. Objects handed to fields as prefabs come from Engine.Asset, and scene objects come from
 * New. Because creation order is Awake order, the order of calls inside Title and Arena matters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Player;
using Sound;
using Syrinj;
using UI;
using UI.StatisticsScreen;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects with only what the scripts read; art is blank placeholders.
/// Creation order is Awake order.
/// </summary>
public static class Scenes
{
    #region Helpers

    /// <summary>
    /// A null tag leaves the object's tag untouched, and a null parent leaves it at the scene root.
    /// </summary>
    public static GameObject New(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null)
        {
            go.tag = tag;
        }
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        return go;
    }

    /// <summary>
    /// The new object is reached through the returned component's gameObject.
    /// </summary>
    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return New(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Sets fields by name, private ones too (serialized fields): Set(target, "a", 1, "b", 2).
    /// </summary>
    public static void Set(object target, params object[] namesAndValues)
    {
        // Names and values are read in pairs, so an odd count throws on the missing value. A
        // misspelled name gives a null FieldInfo and throws. GetField finds the target type's own
        // fields of any access and public inherited ones, but not a base class's private fields.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, namesAndValues[i + 1]);
        }
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip(name, 1f);
    }

    static AudioClip[] Clips(string name, int count)
    {
        // Names count from 1: Clips("malva", 2) gives malva1 and malva2.
        return Enumerable.Range(1, count).Select(i => Clip(name + i)).ToArray();
    }

    static Sprite[] Sprites(string name)
    {
        // Always four sprites, named name1 to name4.
        return Enumerable.Range(1, 4).Select(i => new Sprite(name + i)).ToArray();
    }

    static AudioSource[] Sources(GameObject go, int count)
    {
        // All the sources go on the same object: Sources(menu, 5) adds five AudioSource components
        // to menu.
        return Enumerable.Range(0, count).Select(i => go.AddComponent<AudioSource>()).ToArray();
    }

    static DefaultHighlighted Highlighted(string name, GameObject parent, EventSystem eventSystem)
    {
        // The button is handed the scene's EventSystem directly.
        var button = Add<DefaultHighlighted>(name, parent);
        button.eventSystem = eventSystem;
        return button;
    }

    static GameObject Particles(string name)
    {
        var asset = Engine.Asset(name);
        asset.AddComponent<ParticleSystem>();
        return asset;
    }

    static GameObject Aoe<T>(string name) where T : Component
    {
        // The trigger sphere is added before T, so it is already on the asset when T is added.
        var asset = Engine.Asset(name);
        asset.AddComponent<SphereCollider>().isTrigger = true;
        asset.AddComponent<T>();
        return asset;
    }

    #endregion

    /// <summary>
    /// Resources: a view per character with the children PlayerVfx looks up, and the character icons.
    /// </summary>
    public static void Views()
    {
        foreach (var name in new[] { "View_Malva", "View_Orange", "View_Red", "View_Blue" })
        {
            var view = Engine.Asset(name);
            // Each view gets the same child layout: DashingMovement with particles, audio and an
            // animator, plus DashingCollision, StunEffect and Crown_.
            var dashing = New("DashingMovement", view);
            dashing.AddComponent<ParticleSystem>();
            dashing.AddComponent<AudioSource>();
            dashing.AddComponent<Animator>();
            Add<ParticleSystem>("DashingCollision", view);
            Add<Animator>("StunEffect", view);
            // Crown_ is a bare object with nothing but its name.
            New("Crown_", view);
            view.AddComponent<Animator>();
            view.AddComponent<PlayerAnimatorController>();
            view.AddComponent<PlayerVfx>();
            // Each view is registered under its own name.
            Resources.Register(name, view);
        }
        foreach (var icon in Sprites("Icon"))
        {
            // All four icons are registered under the same key, Character_Icon, in the order Icon1
            // to Icon4.
            Resources.Register("Character_Icon", icon);
        }
    }

    /// <summary>
    /// Scene 1: the menu shelves, character select, options, music and the phone.
    /// </summary>
    public static void Title()
    {
        // The injector is created first, so it wakes before every other object in the scene.
        New("Injector").AddComponent<SceneInjector>();
        var eventSystem = Add<EventSystem>("EventSystem");
        // Tagged MainCamera so that lookups by that tag find it.
        var camera = New("Camera", null, "MainCamera");
        camera.AddComponent<Camera>();

        var menu = New("Menu");
        var buttons = New("Buttons", menu);
        var charSelect = New("CharSelect", menu);
        var arenaSelect = New("ArenaSelect", menu);
        var options = New("OptionsPanel", menu);
        var musicSlider = Add<Slider>("MusicSlider", options);
        var sfxSlider = Add<Slider>("SfxSlider", options);
        // MainMenuInteractions is added only after the shelves and sliders it points at exist.
        var interactions = menu.AddComponent<MainMenuInteractions>();
        // Set fills fields by name whatever their access. Note that eventSystem gets the
        // GameObject, while Highlighted gets the EventSystem component.
        Set(interactions, "cameraAnimator", camera.AddComponent<Animator>(), "lockerDoorAnimator", Add<Animator>("LockerDoor", menu),
            "lockCylinderAnimator", Add<Animator>("LockCylinder", menu), "overlayCanvas", Add<Canvas>("Overlay", menu),
            "eventSystem", eventSystem.gameObject, "buttons", buttons, "toolTip", New("ToolTip", menu), "charSelect", charSelect,
            "arenaSelect", arenaSelect, "options", options, "MusicSlider", musicSlider,
            "startButton", Highlighted("StartButton", buttons, eventSystem), "defaultArena", Highlighted("Arena01", arenaSelect, eventSystem));
        interactions.fade = New("Fade", menu);
        interactions.spotlight = New("Spotlight", menu);
        // Five sources, and five clips in the order start, dpad1, dpad2, face1, face2.
        interactions.audioSource = Sources(menu, 5);
        interactions.sounds = new[] { Clip("start"), Clip("dpad1"), Clip("dpad2"), Clip("face1"), Clip("face2") };

        var characterSelect = charSelect.AddComponent<CharacterSelect>();
        var numbers = new[] { "One", "Two", "Three", "Four" };
        // Field names are built from the index. For i = 1, Set writes playerTwoSelector,
        // playerTwoAnimator, ready2 and char2.
        for (int i = 0; i < 4; i++)
        {
            var selector = Add<Image>("Selector" + (i + 1), charSelect);
            Set(characterSelect, "player" + numbers[i] + "Selector", selector, "player" + numbers[i] + "Animator", selector.gameObject.AddComponent<Animator>(),
                "ready" + (i + 1), New("Ready" + (i + 1), charSelect), "char" + (i + 1), new Sprite("char" + (i + 1)));
        }
        characterSelect.nullCharacter = new Sprite("none");
        characterSelect.audioSource = Sources(charSelect, 4);
        characterSelect.malvaSelected = Clips("malva", 2);
        characterSelect.jaySelected = Clips("jay", 2);
        characterSelect.scratchSelected = Clips("scratch", 2);
        characterSelect.lesterSelected = Clips("lester", 2);
        characterSelect.menu = interactions;

        // OptionsMenu is internal to the game's assembly; always active, so the saved volumes are restored at start.
        var optionsMenu = New("Options").AddComponent(typeof(MainMenuInteractions).Assembly.GetType("OptionsMenu"));
        // AddComponent(Type) returns a plain Component, so the fields can only be reached through
        // Set. The sliders are passed as their GameObjects.
        Set(optionsMenu, "MusicSlider", musicSlider.gameObject, "SfxSlider", sfxSlider.gameObject, "MasterMixer", new AudioMixer("Master"));

        var music = New("MenuMusic");
        music.AddComponent<AudioSource>();
        // The AudioSource is added first, so it already exists when MenuMusic is added.
        var menuMusic = music.AddComponent<MenuMusic>();
        menuMusic.start = Clip("menu_start");
        menuMusic.loop = Clip("menu_loop");

        var phone = New("Phone");
        phone.AddComponent<SmartPhoneTime>().timeText = Add<Text>("Clock", phone);
        phone.AddComponent<SmartphoneMessenger>().message = new[] { New("Message1", phone), New("Message2", phone), New("Message3", phone) };
    }

    /// <summary>
    /// Scenes 2 and 3: the same arena, with stages of different sizes.
    /// </summary>
    public static void Arena(int size)
    {
        // Same opening as Title, plus a StaticCoroutine object.
        New("Injector").AddComponent<SceneInjector>();
        New("StaticCoroutine").AddComponent<StaticCoroutine>();
        Add<EventSystem>("EventSystem");
        var camera = New("Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        // Ten units above and ten behind the origin, where the stages sit.
        camera.transform.position = new Vector3(0, 10, -10);

        // VoiceClips and the water bomb share this one mixer group.
        var sfx = new AudioMixerGroup("Sfx");
        var voiceClips = New("VoiceClips").AddComponent<VoiceClips>();
        voiceClips.Sfx = sfx;
        // Characters 1 to 4 each get a voice, e.g. character 2's Dash is dash2_1 and dash2_2.
        // VoiceClips.PlayRandom throws for any character missing from this array.
        voiceClips.Voices = Enumerable.Range(1, 4).Select(i => new VoiceClips.CharacterVoice
        {
            Character = (Characters)i,
            Dash = Clips("dash" + i + "_", 2),
            Throw = Clips("throw" + i + "_", 2),
            Hit = Clips("hit" + i + "_", 2),
            Scored = Clips("scored" + i + "_", 2),
            Win = Clips("win" + i + "_", 1)
        }).ToArray();

        New("Input").AddComponent<InputDeviceAssigner>();
        var spawner = New("Spawner").AddComponent<PlayerSpawnSelector>();
        var crates = New("Crates").AddComponent<CollectableSpawner>();
        crates.SpawnRate = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 4));
        crates.MatchLength = 60;
        crates.CoolerBoxPrefab = Crate();
        // Stage1 has radius size and Stage2 has size + 1. For example, Arena(3) gives radii 3 and
        // 4, with 4 and 5 crate spawns.
        var stages = new[] { Stage("Stage1", size), Stage("Stage2", size + 1) };
        New("StageSelector").AddComponent<StageSelector>().Stages = stages;

        var bomb = Engine.Asset("Waterbomb");
        // The bomb asset is tagged Waterbomb and carries its own prefabs and sounds. Every
        // player's launcher below gets this same asset.
        bomb.tag = "Waterbomb";
        bomb.AddComponent<Rigidbody>();
        bomb.AddComponent<SphereCollider>();
        var waterBomb = bomb.AddComponent<WaterBomb>();
        waterBomb.ExplosionParticlesPrefab = Particles("Explosion");
        waterBomb.WaterbombKnockbackAoePrefab = Aoe<WaterbombKnockbackAoe>("BombAoe");
        waterBomb.MissParticlePrefab = Particles("Splash");
        waterBomb.Sfx = sfx;
        waterBomb.HitSound = Clip("bomb_hit");
        waterBomb.MissSound = Clip("bomb_miss");
        var dashAoe = Aoe<DashKnockbackAoe>("DashAoe");
        var opposedAoe = Aoe<DashOpposedKnockback>("OpposedAoe");
        var elimination = Engine.Asset("Elimination");
        var eliminationIcons = elimination.AddComponent<Elimination>();
        eliminationIcons.VictimIcon = Add<Image>("Victim", elimination);
        eliminationIcons.KillerIcon = Add<Image>("Killer", elimination);
        // The elimination asset holds two icon images and a DestroyAfterTime set to 2.
        elimination.AddComponent<DestroyAfterTime>().TimeTilDestruction = 2;

        // After the StageSelector: players that did not join are removed before they wake.
        spawner.Players = Enumerable.Range(1, 4).Select(i => Player(i, bomb, dashAoe, opposedAoe, elimination)).ToArray();

        // Water is a trigger tagged Water, placed two units below the origin, under the stages.
        var water = New("Water", null, "Water");
        water.transform.position = new Vector3(0, -2, 0);
        water.AddComponent<BoxCollider>().isTrigger = true;
        water.AddComponent<Water>();
        // The mesh has four vertices and no triangles.
        water.AddComponent<MeshFilter>().mesh = new Mesh { name = "Water", vertices = new[] { Vector3.zero, Vector3.right, Vector3.forward, Vector3.one } };
        water.AddComponent<MeshRenderer>().material = new Material("Water");
        water.AddComponent<WaveGen>();

        New("Round").AddComponent<Round>();
        var intro = New("RoundBeginn");
        intro.AddComponent<CanvasGroup>();
        intro.AddComponent<Animator>();
        var roundBeginn = intro.AddComponent<RoundBeginn>();
        // Splash and CountDown are two separate AudioSources on the intro object.
        roundBeginn.Splash = intro.AddComponent<AudioSource>();
        roundBeginn.CountDown = intro.AddComponent<AudioSource>();

        var pause = New("Pause");
        // The pause screen starts fully transparent.
        pause.AddComponent<CanvasGroup>().alpha = 0;
        var pauseScreen = pause.AddComponent<PauseScreen>();
        pauseScreen.MusicSlider = Add<Slider>("MusicSlider", pause).gameObject;
        pauseScreen.SfxSlider = Add<Slider>("SfxSlider", pause).gameObject;
        pauseScreen.MasterMixer = new AudioMixer("Master");

        var roundStats = New("RoundStats");
        roundStats.AddComponent<CanvasGroup>();
        roundStats.AddComponent<RoundStatistics>();
        // For each player i: a Scorebar with five points named P{i}Point{value}, valued 1 to 5,
        // and an Icon{i}. For example, P2Point3 belongs to player 2 and has value 3.
        for (int i = 1; i <= 4; i++)
        {
            var bar = New("Scorebar" + i, roundStats);
            bar.AddComponent<PlayerScorebar>().Player = (PlayerID)i;
            for (int value = 1; value <= 5; value++)
            {
                var point = New("P" + i + "Point" + value, bar);
                point.AddComponent<Animator>();
                var scorePoint = point.AddComponent<ScorePoint>();
                scorePoint.Player = (PlayerID)i;
                scorePoint.ScorePointValue = value;
            }
            var icon = New("Icon" + i, roundStats);
            icon.AddComponent<Image>();
            icon.AddComponent<PlayerIcon>().Player = (PlayerID)i;
        }
        var headline = New("Headline", roundStats);
        headline.AddComponent<Text>();
        headline.AddComponent<Headline>();

        var matchStats = New("MatchStats");
        matchStats.AddComponent<CanvasGroup>();
        var statistics = matchStats.AddComponent<MatchStatistics>();
        // Each card holds its Text and Image on its own object.
        statistics.PlayerCards = Enumerable.Range(1, 4).Select(i =>
        {
            var card = Add<MatchEndPlayerCard>("Card" + i, matchStats);
            card.CardText = card.gameObject.AddComponent<Text>();
            card.CharacterIcon = card.gameObject.AddComponent<Image>();
            return card;
        }).ToArray();
        statistics.WinSprites = Sprites("win");
        statistics.LossSprites = Sprites("loss");
        statistics.WinTexts = Sprites("wintext");
        statistics.WinText = Add<Image>("WinText", matchStats);
        statistics.CurrentSlectedOnGameFinished = New("Restart", matchStats);

        var music = New("BattleMusic");
        music.AddComponent<AudioSource>();
        var battleMusic = music.AddComponent<BattleMusic>();
        battleMusic.start = Clip("battle_start");
        battleMusic.loop = Clip("battle_loop");
        // Two audience members, each with an Animator added before AudienceMember.
        for (int i = 1; i <= 2; i++)
        {
            Add<Animator>("Audience" + i).gameObject.AddComponent<AudienceMember>();
        }
        var confetti = New("Confetti");
        confetti.AddComponent<Animator>();
        Add<ParticleSystem>("Confetti1", confetti);
        Add<ParticleSystem>("Confetti2", confetti);
        confetti.AddComponent<ConfettiCanon>();
        // InputToSaveActionParser is the last object created, so it wakes last.
        New("Balancing").AddComponent<InputToSaveActionParser>();
    }

    static GameObject Crate()
    {
        var crate = Engine.Asset("CoolerBox");
        crate.AddComponent<BoxCollider>().isTrigger = true;
        // The crate's effect gets two particle assets and a sound on a child object.
        var effect = crate.AddComponent<CollectableEffect>();
        effect.Particles = Particles("CrateParticles");
        effect.ParticlesFull = Particles("CrateFull");
        effect.CannotCollectItem = Add<AudioSource>("Sound", crate);
        Add<Animator>("Model", crate);
        return crate;
    }

    /// <summary>
    /// A stage with four player spawns on a circle of the given radius and crate spawns inside it.
    /// </summary>
    static GameObject Stage(string name, float radius)
    {
        // Tagged Stage with a BoxCollider. The radius sets the spawn circle, and half of it sets
        // the crate circle.
        var stageObject = New(name, null, "Stage");
        stageObject.AddComponent<BoxCollider>();
        var stage = stageObject.AddComponent<Stage>();
        stage.PlayerSpawnPoints = Points(stageObject, "Spawn", radius, 4);
        // Crate spawns number (int)radius + 1: radius 3 gives 4 of them on a circle of radius 1.5.
        stage.CollectableSpawnPoints = Points(stageObject, "CrateSpawn", radius / 2, (int)radius + 1);
        return stageObject;
    }

    static List<Transform> Points(GameObject parent, string name, float radius, int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            var point = New(name + (i + 1), parent).transform;
            // Points are spaced evenly, clockwise seen from above, starting on +z. For count 4 and
            // radius 3 they land at about (0,1,3), (3,1,0), (0,1,-3) and (-3,1,0).
            var angle = i * 2 * Mathf.PI / count;
            point.localPosition = new Vector3(radius * Mathf.Sin(angle), 1, radius * Mathf.Cos(angle));
            return point;
        }).ToList();
    }

    static PlayerActor Player(int id, GameObject bomb, GameObject dashAoe, GameObject opposedAoe, GameObject elimination)
    {
        // Tagged Player and named Player1 to Player4.
        var player = New("Player" + id, null, "Player");
        player.AddComponent<Rigidbody>();
        var capsule = player.AddComponent<CapsuleCollider>();
        // Centre 1 and height 2 make the capsule span local heights 0 to 2, with its base at the
        // object's origin.
        capsule.center = Vector3.up;
        capsule.height = 2;
        var actor = player.AddComponent<PlayerActor>();
        // The id is cast, so Player1 gets (PlayerID)1. It goes into the private field through Set.
        Set(actor, "_playerId", (PlayerID)id);
        player.AddComponent<PlayerInput>();
        player.AddComponent<PlanarMovementControl>();
        player.AddComponent<PlayerRotationControl>();
        player.AddComponent<JumpMovementControl>();
        player.AddComponent<GroundChecker>();
        player.AddComponent<KnockbackReceiver>();
        player.AddComponent<PlayerElimination>().EliminationEffect = elimination;
        player.AddComponent<PlayerStun>();
        // Every launcher shares the single bomb asset.
        Set(player.AddComponent<WaterbombLauncherControl>(), "_waterbomb", bomb);
        var dash = player.AddComponent<Dash>();
        dash.DashKnockbackAoePrefab = dashAoe;
        dash.DashOpposedKnockbackAoePrefab = opposedAoe;

        New("View", player, "View");
        var ui = New("UI", player);
        // Five ammo icons, Ammo1 to Ammo5, each an Animator on a child of UI.
        ui.AddComponent<PlayerUI>().WaterBombIcons = Enumerable.Range(1, 5).Select(i => Add<Animator>("Ammo" + i, ui)).ToArray();
        ui.AddComponent<EnergyBar>().FullEfftect = Add<ParticleSystem>("FullEffect", ui);
        Add<Image>("Bar_Full", ui);
        var keeper = ui.AddComponent<RotationKeeper>();
        // All three rotation axes are kept.
        keeper.KeepXRotation = keeper.KeepYRotation = keeper.KeepZRotation = true;
        var aim = New("AimHelper", player);
        aim.AddComponent<SpriteRenderer>();
        Add<SpriteRenderer>("Arrow1", aim);
        Add<SpriteRenderer>("Arrow2", aim);
        // AimHelper is added after both arrow children exist.
        aim.AddComponent<AimHelper>();
        return actor;
    }
}
