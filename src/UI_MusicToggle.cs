/*
 * Keeps a Toggle in step with the saved music setting. Start reads the PlayerPrefs key
 * MusicPlayer, where a missing key means on. MusicToggled writes 1 or 0, mutes or unmutes the
 * music source, and saves right away.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MusicToggle : MonoBehaviour
{
    public void Start()
    {
        int allowToPlay = PlayerPrefs.GetInt("MusicPlayer", 1);

        if (allowToPlay == 1)
        {
            GetComponent<Toggle>().isOn = true;
        }
        else
        {
            GetComponent<Toggle>().isOn = false;
        }
    }

    public void MusicToggled()
    {
        bool isOn = GetComponent<Toggle>().isOn;
        if (isOn)
        {
            PlayerPrefs.SetInt("MusicPlayer", 1);
            Game_Utils.GetMusicAudioSource().mute = false;
        }
        else
        {
            PlayerPrefs.SetInt("MusicPlayer", 0);
            Game_Utils.GetMusicAudioSource().mute = true;
        }

        PlayerPrefs.Save();
    }
}
