/*
 * Keeps the last-awoken AudioManager in a static field; Mute pauses all audio.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    void Awake()
    {
        instance = this;
    }

    public void Mute(bool mute)
    {
        AudioListener.pause = mute;
    }
}
