/*
 * Hands the three UI clips assigned in the inspector to AudioManager's static slots on Start;
 * other scripts then read them through AudioManager.
 */
using UnityEngine;

public class ParamsManager : MonoBehaviour
{
    public AudioClip uiClickAudioClip;
    public AudioClip uiOKAudioClip;
    public AudioClip uiKOAudioClip;

    void Start()
    {
        AudioManager.setUiClickClip(uiClickAudioClip);
        AudioManager.setUiOKClip(uiOKAudioClip);
        AudioManager.setUiKOClip(uiKOAudioClip);
    }
}
