using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UI_Button_PlayAudio : MonoBehaviour
{

    /// <summary>
    /// Played through the shared sound-effect source, so the sound-effect toggle's mute applies.
    /// </summary>
    public AudioClip pickUpSound;

    private Button myButton;

    // Start is called before the first frame update
    void Start()
    {
        myButton = GetComponent<Button>();
        // Added in Start, so the click sound works with no Inspector wiring.
        myButton.onClick.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (Game_Utils.GetSoundEffectAudioSource() && pickUpSound)
        {
            Game_Utils.GetSoundEffectAudioSource().PlayOneShot(pickUpSound);
        }
    }
}
