/*
 * Plays one-shot UI sounds on this object's AudioSource.
 */
using UnityEngine;

public class PlayUiSound : MonoBehaviour {
    public AudioClip clickClip;
    public AudioClip starClip;

    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void UiSound1()
    {
        // The source's pitch is shared between sounds, so the click sets it back to 1 after a star
        // sound has changed it.
        source.pitch = 1.0f;
        source.PlayOneShot(clickClip);
    }

    public void StageStarSound(float pitch)
    {
        source.pitch = pitch;
        source.PlayOneShot(starClip);
    }
}
