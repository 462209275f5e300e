using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays Unity's part: scenes, layer names and Resources are registered once; every call unplugs
/// all pads and loads the title scene.
/// </summary>
public static class Setup
{
    private static bool _registered;

    public static void Start()
    {
        if (!_registered)
        {
            _registered = true;
            Engine.RegisterScene(1, "Title", Scenes.Title);
            Engine.RegisterScene(2, "Arena01", () => Scenes.Arena(2));
            Engine.RegisterScene(3, "Arena02", () => Scenes.Arena(3));
            for (int i = 1; i <= 4; i++)
            {
                LayerMask.SetLayerName(7 + i, "Player" + i);
            }
            Engine.Build(Scenes.Views);
            // The players stand on the chosen stage, as the physics engine would report.
            StageSelector.OnStageSelected += stage =>
            {
                foreach (var player in GameObject.FindGameObjectsWithTag("Player"))
                {
                    Engine.BeginContact(player, stage.gameObject);
                }
            };
        }
        foreach (var device in InputManager.Devices.ToList())
        {
            InputManager.DetachDevice(device);
        }
        Time.timeScale = 1;
        Engine.QuitRequested = false;
        SceneManager.LoadScene(1);
        Engine.Step();
    }
}
