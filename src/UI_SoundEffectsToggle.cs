/*
 * Keeps a Toggle in step with the saved sound effect setting. Start reads the PlayerPrefs key
 * SoundEffectPlayer, where a missing key means on. SoundEffectsToggled stores 1 or 0, mutes or
 * unmutes the sound effect source, and saves right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SoundEffectsToggle : MonoBehaviour
{
    public void Start()
    {
        int allowToPlay = PlayerPrefs.GetInt("SoundEffectPlayer", 1);

        if (allowToPlay == 1)
        {
            GetComponent<Toggle>().isOn = true;
        }
        else
        {
            GetComponent<Toggle>().isOn = false;
        }
    }

    public void SoundEffectsToggled()
    {
        bool isOn = GetComponent<Toggle>().isOn;
        if (isOn)
        {
            PlayerPrefs.SetInt("SoundEffectPlayer", 1);
            Game_Utils.GetSoundEffectAudioSource().mute = false;
        }
        else
        {
            PlayerPrefs.SetInt("SoundEffectPlayer", 0);
            Game_Utils.GetSoundEffectAudioSource().mute = true;
        }

        PlayerPrefs.Save();
    }

}
