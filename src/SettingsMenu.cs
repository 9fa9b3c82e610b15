/*
 * UI handlers: SetQuality picks a quality level by index, and the volume setters turn a linear
 * slider value into decibels for the mixer's exposed parameters.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SettingsMenu : MonoBehaviour
{
    public AudioMixer audiomix;

    public void SetQuality(int qualityindex)
    {
        QualitySettings.SetQualityLevel(qualityindex);
    }

    public void setMasterVolume(float value)
    {
        // 20·log10 maps 1 to 0 dB, 0.5 to about −6 dB and 0.1 to −20 dB.
        audiomix.SetFloat("MasterVolume", Mathf.Log10(value) * 20);
    }
    public void setMusicVolume(float value)
    {
        audiomix.SetFloat("MusicVolume", Mathf.Log10(value) * 20);
    }
}
