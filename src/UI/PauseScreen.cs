/*
 * Runs the pause menu. The menu button toggles between the MainGame and Paused game states,
 * freezing time through Time.timeScale and showing the canvas group while paused. Music and effect
 * volumes are kept in PlayerPrefs as linear 0 to 1 slider values and pushed to the AudioMixer as
 * decibels on Start and on each slider change. The title-screen action resets the game and
 * restores normal time before loading scene 1.
 */
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Syrinj;

namespace UI
{
    public class PauseScreen : MonoBehaviour
    {
        private CanvasGroup _canvasGroup;

        public GameObject MusicSlider;
        public GameObject SfxSlider;
        public AudioMixer MasterMixer;

        private void Awake()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            // At Awake this hides the screen only if the state is already Paused; otherwise the
            // canvas group keeps its scene settings.
            TryDeactivatePauseScreen();
        }

        void Start()
        {
            SetSoundVolume();
        }

        private void SetSoundVolume()
        {
            // A missing key defaults to 1, which converts to 0 dB, full volume.
            if (!PlayerPrefs.HasKey("MusicVolume"))
            {
                PlayerPrefs.SetFloat("MusicVolume", 1);
            }
            MusicSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("MusicVolume");
            MasterMixer.SetFloat("MusicVolume", VolumeFromLinearToDecibel(PlayerPrefs.GetFloat("MusicVolume")));

            if (!PlayerPrefs.HasKey("SfxVolume"))
            {
                PlayerPrefs.SetFloat("SfxVolume", 1);
            }
            SfxSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("SfxVolume");
            MasterMixer.SetFloat("SfxVolume", VolumeFromLinearToDecibel(PlayerPrefs.GetFloat("SfxVolume")));
        }

        private void Update()
        {
            // Update still runs while timeScale is 0, so the same button can unpause. Other game
            // states ignore the button.
            if (!InputManager.ActiveDevice.MenuWasPressed)
                return;

            switch (Game.State)
            {
                case GameStates.MainGame:
                    TryActivatePauseScreen();
                    break;
                case GameStates.Paused:
                    TryDeactivatePauseScreen();
                    break;
            }
            
        }

        private void TryActivatePauseScreen()
        {
            if (Game.State == GameStates.Paused)
                return;

            Game.State = GameStates.Paused;
            Time.timeScale = 0.0f;

            _canvasGroup.alpha = 1.0f;
            _canvasGroup.interactable = true;
            _canvasGroup.blocksRaycasts = true;

            // Selecting the music slider gives controller navigation a starting point.
            EventSystem.current.SetSelectedGameObject(MusicSlider);
        }

        public void TryDeactivatePauseScreen()
        {
            if (Game.State != GameStates.Paused)
                return;

            Game.State = GameStates.MainGame;
            Time.timeScale = 1.0f;

            _canvasGroup.alpha = 0.0f;
            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;
        }

        public void OnMusicChange(float value)
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
            MasterMixer.SetFloat("MusicVolume", VolumeFromLinearToDecibel(PlayerPrefs.GetFloat("MusicVolume")));
        }

        public void OnSfxChange(float value)
        {
            PlayerPrefs.SetFloat("SfxVolume", value);
            MasterMixer.SetFloat("SfxVolume", VolumeFromLinearToDecibel(PlayerPrefs.GetFloat("SfxVolume")));
        }

        static float VolumeFromLinearToDecibel(float value)
        {
            // Example: 0.5 gives 20 times log10(0.5), about -6 dB; 0 gives negative infinity,
            // clamped to -80; values above 1 are capped at 0 dB.
            return Mathf.Clamp(20.0f * Mathf.Log10(value), -80.0f, 0.0f);
        }

        public void LoadTitleScreen()
        {
            Game.Reset();

            // Time.timeScale persists across scene loads, so it is reset before loading.
            Time.timeScale = 1.0f;
            SceneManager.LoadScene(1);
        }
    }
}
