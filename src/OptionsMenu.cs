using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

class OptionsMenu : MonoBehaviour
{
    public const string MusicVolume = "MusicVolume";
    public const string SfxVolume = "SfxVolume";

    public GameObject MusicSlider;
    public GameObject SfxSlider;
    public AudioMixer MasterMixer;

    void Awake()
    {
        // Deferred by zero seconds so the call runs later instead of inside Awake, after other
        // objects have initialised.
        Invoke("SetSoundVolume", 0.0f);
    }

    void SetSoundVolume()
        {


            //If it doesn't exist in the playerprefs, set default volume to 100%
            if (!PlayerPrefs.HasKey(MusicVolume))
                PlayerPrefs.SetFloat(MusicVolume, 1f);

            //Set slider value based on playerprefs
            MusicSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat(MusicVolume);

            //Set mixer based on playerprefs
            MasterMixer.SetFloat(MusicVolume, VolumeFromLinearToDecibel(PlayerPrefs.GetFloat(MusicVolume)));

            float valueDebug;
            MasterMixer.GetFloat(MusicVolume, out valueDebug);
            Debug.Log(valueDebug);

        //If it doesn't exist in the playerprefs, set default volume to 100%
        if (!PlayerPrefs.HasKey(SfxVolume))
            PlayerPrefs.SetFloat(SfxVolume, 1f);

        //Set slider value based on playerprefs
        SfxSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat(SfxVolume);

        //Set mixer based on playerprefs
        MasterMixer.SetFloat(SfxVolume, VolumeFromLinearToDecibel(PlayerPrefs.GetFloat(SfxVolume)));
    }




    //function for changing the volume
    public void OnMusicChange(float value)
        {
            //Set the playerprefs of the sound
            PlayerPrefs.SetFloat(MusicVolume, value);

            //change mixer based on playerprefs
            MasterMixer.SetFloat(MusicVolume, VolumeFromLinearToDecibel(PlayerPrefs.GetFloat(MusicVolume)));
        }

        //function for changing the volume
        public void OnSfxChange(float value)
        {
            //Set the playerprefs of the sound
            PlayerPrefs.SetFloat(SfxVolume, value);

            //change mixer based on playerprefs
            MasterMixer.SetFloat(SfxVolume, VolumeFromLinearToDecibel(PlayerPrefs.GetFloat(SfxVolume)));
        }

        //converts the mixer to decibel
        private static float VolumeFromLinearToDecibel(float value)
        {
            // Converts linear 0..1 into decibels and clamps to -80..0 dB. For example, 0.5 gives
            // about -6 dB, 1 gives 0, and 0 gives negative infinity from Log10, which the clamp
            // turns into -80.
            return Mathf.Clamp(20f * Mathf.Log10(value), -80f, 0f);
        }
}
