using System.Collections;
using UnityEngine;

// The game's audio manager: menu and run music, loops and short sounds.
public class Sound : MonoBehaviour
{
    public static Sound SD;
    public AudioSource MenuMusic;
    public AudioSource RunMusic;
    public AudioSource InAppMini;
    public AudioSource[] Loops = new AudioSource[0];
    public float MusicVolume = 1f;
    public float FadeTime = 1f;

    void Awake()
    {
        SD = this;
    }

    public static void StopMusic()
    {
        SD.MenuMusic.Stop();
        SD.RunMusic.Stop();
    }

    public static void PlayMenuMusic()
    {
        SD.MenuMusic.loop = true;
        SD.MenuMusic.volume = SD.MusicVolume;
        SD.MenuMusic.Play();
    }

    public static void StopAllLoops()
    {
        foreach (AudioSource loop in SD.Loops)
            loop.Stop();
    }

    public static void PlayInAppMini()
    {
        SD.InAppMini.Play();
    }

    // Run to menu: the menu music fades in.
    public IEnumerator AnimteMenuTransition()
    {
        RunMusic.Stop();
        MenuMusic.loop = true;
        MenuMusic.volume = 0f;
        MenuMusic.Play();
        while (MenuMusic.volume < MusicVolume)
        {
            MenuMusic.volume = Mathf.Min(MusicVolume, MenuMusic.volume + MusicVolume * Time.deltaTime / FadeTime);
            yield return null;
        }
    }

    // Menu to run: the menu music fades out, then the run music starts.
    public IEnumerator AnimateRunStart()
    {
        while (MenuMusic.volume > 0f)
        {
            MenuMusic.volume = Mathf.Max(0f, MenuMusic.volume - MusicVolume * Time.deltaTime / FadeTime);
            yield return null;
        }
        MenuMusic.Stop();
        RunMusic.loop = true;
        RunMusic.volume = MusicVolume;
        RunMusic.Play();
    }
}
