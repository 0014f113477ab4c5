using System.Collections;
using UnityEngine;

/// <summary>
/// The runner's music and effects. Sound on or off is the listener volume that the main menu sets.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; set; }

    public AudioSource m_musicSource;
    public AudioSource m_effectSource;
    public AudioClip[] m_music;
    public AudioClip m_sFXCollision;
    public AudioClip m_sFXHighScore;

    void Awake()
    {
        // Each Awake replaces Instance, so the last one created wins.
        Instance = this;
    }

    public bool IsSoundEnabled()
    {
        // Any volume above zero counts as on.
        return AudioListener.volume > 0f;
    }

    public void DisableAllSound()
    {
        AudioListener.volume = 0f;
    }

    public void EnableAllSound()
    {
        AudioListener.volume = 1f;
    }

    public void PlayBackgroundMusic(AudioClip a_clip, bool a_loop, bool a_fadeIn, float a_volume)
    {
        // A fade still running is stopped, so two fades never fight over the volume.
        StopAllCoroutines();
        m_musicSource.clip = a_clip;
        m_musicSource.loop = a_loop;
        m_musicSource.volume = a_fadeIn ? 0f : a_volume;
        m_musicSource.Play();

        if (a_fadeIn)
        {
            // A fade-in always starts from 0 and takes 1 second.
            StartCoroutine(FadeMusic(a_volume, 1f));
        }
    }

    public void StopBackgroundMusic(bool a_fadeOut, float a_fadeTime)
    {
        StopAllCoroutines();

        if (a_fadeOut)
        {
            StartCoroutine(FadeMusic(0f, a_fadeTime));
        }
        else
        {
            m_musicSource.Stop();
        }
    }

    IEnumerator FadeMusic(float a_volume, float a_fadeTime)
    {
        float _startVolume = m_musicSource.volume;

        // The volume follows the elapsed fraction: halfway through a fade from 0 to 0.8 it is 0.4.
        // A fade time of zero or less skips the loop and sets the volume at once.
        for (float _time = 0f; _time < a_fadeTime; _time += Time.deltaTime)
        {
            m_musicSource.volume = Mathf.Lerp(_startVolume, a_volume, _time / a_fadeTime);
            yield return null;
        }

        m_musicSource.volume = a_volume;

        // Only a fade down to zero stops the source.
        if (a_volume <= 0f)
        {
            m_musicSource.Stop();
        }
    }

    public void PlayClipAtPoint(AudioClip a_clip, Vector3 a_pos, float a_volume, float a_pitch, int a_priority, float a_spatialBlend)
    {
        // Every call moves and retunes the single shared effect source.
        m_effectSource.transform.position = a_pos;
        m_effectSource.volume = a_volume;
        m_effectSource.pitch = a_pitch;
        m_effectSource.priority = a_priority;
        m_effectSource.spatialBlend = a_spatialBlend;
        m_effectSource.PlayOneShot(a_clip);
    }
}
