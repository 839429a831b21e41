using UnityEngine;

/// <summary>
/// Plays the game's clips by name; the title scene holds it and it is kept across scene loads.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioClip[] Sounds;

    private static SoundManager instance;
    private AudioSource music;
    private AudioSource sfx;

    void Awake()
    {
        // The title scene is loaded again on Home, so the copy it brings gives way to the kept one.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
        sfx = gameObject.AddComponent<AudioSource>();
    }

    public static void PlaySfx(string name)
    {
        instance.sfx.PlayOneShot(Clip(name));
    }

    // The background music plays looped, in place of the one playing.
    public static void PlayMusic(string name)
    {
        instance.music.clip = Clip(name);
        instance.music.Play();
    }

    static AudioClip Clip(string name)
    {
        return System.Array.Find(instance.Sounds, clip => clip.name == name);
    }
}
