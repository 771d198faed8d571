/*
 * Plays the bgm clip at a given index on a loop, using the AudioSource found on this object in
 * Awake.
 */
using UnityEngine;

public class BgmManager : MonoBehaviour {
    public AudioClip[] bgm;

    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void PlayBgm(int n)
    {
        source.clip = bgm[n];
        source.loop = true;
        source.Play();
    }
}
