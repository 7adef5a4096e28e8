/*
 * Plays named sounds through the AudioSource that Start takes from the facade, loading each clip
 * from Resources on its first request and caching it by name, so Start must run before GetPlay.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sounds under Resources/Sound through the facade's AudioSource. Clips are loaded once.
/// </summary>
public class AudioManager : IBaseManager
{
    const string Path = "Sound/";
    AudioSource audioSource;
    Dictionary<string, AudioClip> clipDict = new Dictionary<string, AudioClip>();

    public AudioManager(GameFacade facade) : base(facade)
    {
    }

    public override void Start()
    {
        audioSource = facade.GetComponent<AudioSource>();
    }

    public void GetPlay(string soundName)
    {
        // GetValue gives null for a name not yet cached, which sends the first request down the
        // load path.
        AudioClip clip = clipDict.GetValue(soundName);
        if (clip == null)
        {
            clip = Resources.Load<AudioClip>(Path + soundName);
            clipDict.Add(soundName, clip);
        }
        audioSource.PlayOneShot(clip);
    }
}
