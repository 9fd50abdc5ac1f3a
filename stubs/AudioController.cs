// Stand-in for the AudioController sound device: nothing is heard; what plays, pauses and resumes
// is logged.
using UnityEngine;

public static class AudioController
{
    public static void PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        Debug.Log("AudioController: music " + audioID + " plays");
    }

    public static void Play(string audioID)
    {
        Debug.Log("AudioController: sfx " + audioID + " plays");
    }

    public static void PauseMusic(float fadeOut)
    {
        Debug.Log("AudioController: music pauses");
    }

    public static void UnpauseMusic(float fadeIn)
    {
        Debug.Log("AudioController: music resumes");
    }
}
