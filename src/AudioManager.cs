/*
 * Sets the volume of the active scene's background audio sources from per-scene tables in
 * Constants, and holds the three UI sound clips shared across scenes. Both volume methods find the
 * main source by the object name MainAudioSource and an optional wind source by VentoAudioSource,
 * and look up the volumes by the active scene's name. Start is a plain static method, not a Unity
 * message, so it runs only when a caller such as FlowManager invokes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class AudioManager
{
    // audio clips for UI elements
    private static AudioClip uiClickClip;
    private static AudioClip uiOKClip;
    private static AudioClip uiKOClip;

    public static void Start()
    {
        setDefaultSceneAudioVolume();
    }

    // set default audio source volume based on the current active scene
    public static void setDefaultSceneAudioVolume()
    {
        // There is no null check on this lookup, so any scene where this runs must contain an
        // object named MainAudioSource that has an AudioSource.
        AudioSource mainSceneAudioSource = GameObject.Find("MainAudioSource").GetComponent<AudioSource>();
        float volume = 1.00f;
        Constants.DECODE_SCENE_NAME_AUDIO_VOLUME.TryGetValue(SceneManager.GetActiveScene().name, out volume);
        mainSceneAudioSource.volume = volume;

        GameObject windAudioSourceObject = GameObject.Find("VentoAudioSource");
        // The wind source is optional: in scenes without VentoAudioSource only the main volume is
        // set.
        if (windAudioSourceObject != null)
        {
            AudioSource windAudioSource = windAudioSourceObject.GetComponent<AudioSource>();
            volume = 1.00f;
            Constants.DECODE_SCENE_NAME_WIND_VOLUME.TryGetValue(SceneManager.GetActiveScene().name, out volume);
            windAudioSource.volume = volume;
        }
    }

    // tone down audio source volume based on the current active scene
    public static void toneDownSceneAudioVolume()
    {
        AudioSource mainSceneAudioSource = GameObject.Find("MainAudioSource").GetComponent<AudioSource>();
        float volume = 1.00f;
        Constants.DECODE_SCENE_NAME_AUDIO_VOLUME.TryGetValue(SceneManager.GetActiveScene().name, out volume);
        // This uses the same lookup as the default volume, scaled by AUDIO_TONE_DOWN_RATIO: on
        // Mappa, 0.22 × 0.3 = 0.066.
        mainSceneAudioSource.volume = volume * Constants.AUDIO_TONE_DOWN_RATIO;

        GameObject windAudioSourceObject = GameObject.Find("VentoAudioSource");
        if (windAudioSourceObject != null)
        {
            AudioSource windAudioSource = windAudioSourceObject.GetComponent<AudioSource>();
            volume = 1.00f;
            Constants.DECODE_SCENE_NAME_WIND_VOLUME.TryGetValue(SceneManager.GetActiveScene().name, out volume);
            // For example, Castello Buonconsiglio wind drops from 0.65 to 0.195; calling
            // setDefaultSceneAudioVolume restores the table values.
            windAudioSource.volume = volume * Constants.AUDIO_TONE_DOWN_RATIO;
        }
    }

    /**
     * GETTERS & SETTERS METHODS
     */
    public static void setUiClickClip(AudioClip clip)
    {
        uiClickClip = clip;
    }

    public static AudioClip getUiClickClip()
    {
        return uiClickClip;
    }

    public static void setUiOKClip(AudioClip clip)
    {
        uiOKClip = clip;
    }
    
    public static AudioClip getUiOKClip()
    {
        return uiOKClip;
    }
    
    public static void setUiKOClip(AudioClip clip)
    {
        uiKOClip = clip;
    }

    public static AudioClip getUiKOClip()
    {
        return uiKOClip;
    }
}
