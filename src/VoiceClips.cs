/*
 * Plays one random clip for a given character and a given moment, through AudioClipUtil.PlayOnce
 * on the Sfx mixer group. Each public method only picks which of the character's clip lists
 * PlayRandom draws from. Awake stores the most recently woken instance in the static Instance.
 */
using System;
using System.Linq;
using Extensions;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays one random voice line of a character for a moment of play; Awake makes this the
/// scene's Instance.
/// </summary>
public class VoiceClips : MonoBehaviour
{
    [Serializable]
    public class CharacterVoice
    {
        public Characters Character;
        public AudioClip[] Dash;
        public AudioClip[] Throw;
        public AudioClip[] Hit;
        public AudioClip[] Scored;
        public AudioClip[] Win;
    }

    public AudioMixerGroup Sfx;
    public CharacterVoice[] Voices;

    public static VoiceClips Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void PlayRandomDash(Characters character)
    {
        PlayRandom(character, x => x.Dash);
    }

    public void PlayRandomThrow(Characters character)
    {
        PlayRandom(character, x => x.Throw);
    }

    public void PlayRandomHit(Characters character)
    {
        PlayRandom(character, x => x.Hit);
    }

    public void PlayRandomScored(Characters character)
    {
        PlayRandom(character, x => x.Scored);
    }

    public void PlayRandomCharacterWin(Characters character)
    {
        PlayRandom(character, x => x.Win);
    }

    private void PlayRandom(Characters character, Func<CharacterVoice, AudioClip[]> clips)
    {
        // First throws InvalidOperationException when no entry has this character. If several
        // entries share a character, only the first is used.
        var voice = Voices.First(x => x.Character == character);
        AudioClipUtil.PlayOnce(clips(voice).GetRandom(), Sfx);
    }
}
