using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One AudioSource per music name and one for the sound effects, all on this object; clips come
/// from Resources/Sounds/<name>. The mute choices also hold for sources made later.
/// </summary>
public class AudioManager : MonoBehaviour
{
    Dictionary<string, AudioSource> musicSources = new Dictionary<string, AudioSource>();
    AudioSource sfxSource;
    bool sfxMuted, musicMuted;

    AudioClip Clip(string name)
    {
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    public void StopAllAudio()
    {
        foreach (AudioSource source in musicSources.Values)
            source.Stop();
        if (sfxSource != null)
            sfxSource.Stop();
    }

    /// <summary>
    /// loops -1 plays for ever; any other value plays once.
    /// </summary>
    public void PlayMusic(string name, float volume, int loops)
    {
        AudioSource source;
        if (!musicSources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Clip(name);
            source.mute = musicMuted;
            musicSources[name] = source;
        }
        source.volume = volume;
        source.loop = loops == -1;
        source.Play();
        InterfaceScript.Log("[AudioManager] Müzik çalıyor: " + name);
    }

    public void SetMusicVolume(string name, float volume)
    {
        AudioSource source;
        if (musicSources.TryGetValue(name, out source))
            source.volume = volume;
    }

    public void PlaySFX(string name)
    {
        if (sfxSource == null)
        {
            sfxSource = gameObject.AddComponent<AudioSource>();
            sfxSource.mute = sfxMuted;
        }
        AudioClip clip = Clip(name);
        if (clip != null)
            sfxSource.PlayOneShot(clip);
    }

    public void MuteSFX(bool mute)
    {
        sfxMuted = mute;
        if (sfxSource != null)
            sfxSource.mute = mute;
    }

    public void MuteMusic(bool mute)
    {
        musicMuted = mute;
        foreach (AudioSource source in musicSources.Values)
            source.mute = mute;
    }
}
