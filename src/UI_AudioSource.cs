/*
 * At Start, mutes the attached AudioSource unless the PlayerPrefs int under saveName is 1. A
 * missing key reads as 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UI_AudioSource : MonoBehaviour
{
    void Start()
    {
        int allowToPlay = PlayerPrefs.GetInt(saveName, 1);

        if (allowToPlay != 1)
        {
            GetComponent<AudioSource>().mute = true;
        }
    }

    public string saveName;
}
