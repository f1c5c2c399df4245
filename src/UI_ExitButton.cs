/*
 * Loads the scene named "Level Select" when ExitToMainMenu is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_ExitButton : MonoBehaviour
{
    public void ExitToMainMenu()
    {
        SceneManager.LoadScene("Level Select");
    }
}
