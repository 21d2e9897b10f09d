using UnityEngine;

/// <summary>
/// Background music and UI sounds, loaded from Resources/Sound. The sound switch is kept in
/// PlayerPrefs "SoundOpen" and is on by default. The object is made on first use unless the
/// scene already holds one.
/// </summary>
public class SoundControl : MonoBehaviour
{
    static SoundControl instance;
    public static SoundControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("SoundControl").AddComponent<SoundControl>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Looping music source and one-shot UI source, added when first needed.
    /// </summary>
    AudioSource bgSource;
    AudioSource uiSource;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Whether sound is on. Turning it off also stops the background music.
    /// </summary>
    public bool SoundOpen
    {
        get
        {
            return PlayerPrefs.GetInt("SoundOpen", 1) != 0;
        }
        set
        {
            PlayerPrefs.SetInt("SoundOpen", value ? 1 : 0);
            if (!value)
            {
                StopBG();
            }
        }
    }

    /// <summary>
    /// Loops the clip Resources/Sound/&lt;name&gt; as background music at the given volume.
    /// </summary>
    public void PlaySoundBG(string name, float volume)
    {
        Play(ref bgSource, name, volume, true);
    }

    public void StopBG()
    {
        if (bgSource != null)
        {
            bgSource.Stop();
        }
    }

    /// <summary>
    /// Plays the clip Resources/Sound/&lt;name&gt; once at the given volume, when sound is on.
    /// </summary>
    public void PlaySoundUI(string name, float volume)
    {
        Play(ref uiSource, name, volume, false);
    }

    void Play(ref AudioSource source, string name, float volume, bool loop)
    {
        if (!SoundOpen)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>("Sound/" + name);
        if (clip == null)
        {
            Debug.LogWarning("没有找到声音 Sound/" + name);
            return;
        }
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.Play();
    }
}
