/*
 * Plays a clip once on a temporary GameObject with its own AudioSource, optionally routed to a
 * mixer group, and returns that source while its holder is set to be destroyed later.
 */
using UnityEngine;
using UnityEngine.Audio;
using Object = UnityEngine.Object;

public static class AudioClipUtil
{
    public static AudioSource PlayOnce(this AudioClip clip, AudioMixerGroup outputGroup = null, float destroyDelayModifier = 0)
    {
        var holder = new GameObject("[Temp] AudioSource: " + clip.name);
        var audioSource = holder.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.outputAudioMixerGroup = outputGroup;
            
        audioSource.Play();
        // The holder is destroyed after clip.length plus the modifier in seconds, so a negative
        // modifier cuts playback short.
        Object.Destroy(holder, clip.length+destroyDelayModifier);

        return audioSource;
    }
}
