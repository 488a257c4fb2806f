/*
 * Keeps a name-to-clip table of inspector clips and plays one resource sound at a time through a
 * shared AudioSource. Awake fills the table and Start publishes the instance and its AudioSource
 * in static fields, so PlaySound and DisablePlayMode only work once Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSoundManager : MonoBehaviour
{
    public AudioClip[] clips;

    private static Dictionary<string, AudioClip> _clips;

    public static GameSoundManager thisInstance;
    public static AudioSource thisInstanceAudioSource;
    public static bool isInPlayMode;


    void Awake()
    {
        _clips = new Dictionary<string, AudioClip>();
        // Null slots are skipped, and when names repeat the first clip wins.
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i] != null && !_clips.ContainsKey(clips[i].name))
            {
                _clips.Add(clips[i].name, clips[i]);
            }
        }
    }

    void Start()
    {
        thisInstance = this;
        thisInstanceAudioSource = GetComponent<AudioSource>();
    }

    public static AudioClip GetClip(string name)
    {
        if (_clips == null) return null;
        if (!_clips.ContainsKey(name)) return null;
        return _clips[name];
    }

    /// <summary>
    /// Each call stops the current sound and unloads and clears every clip in the table, including
    /// those from Awake. It then loads Sounds/passedName and plays it at GameManager.musicVolume,
    /// leaving only that clip in the table.
    /// </summary>
    public static void PlaySound(string passedName, float passedVolume)
    {
        if (GameManager.allowMusic)
        {
            thisInstanceAudioSource.Stop();

            if (_clips != null && _clips.Count > 0)
            {
                foreach (var entry in _clips)
                {
                    if (entry.Value != null)
                        Resources.UnloadAsset(entry.Value);
                }
                _clips.Clear();
            }
            isInPlayMode = true;
            AudioClip playedClip = Resources.Load("Sounds/" + passedName) as AudioClip;
            _clips.Add(passedName, playedClip);
            thisInstanceAudioSource.PlayOneShot(playedClip, GameManager.musicVolume);
        }
    }

    public static void DisablePlayMode()
    {
        thisInstanceAudioSource.Stop();
        isInPlayMode = false;
    }
}
