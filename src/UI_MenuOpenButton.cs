/*
 * When OpenMenu is called, shows the menu by activating menuObjectToOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MenuOpenButton : MonoBehaviour
{
    public GameObject menuObjectToOpen;

    public void OpenMenu()
    {
        menuObjectToOpen.SetActive(true);
    }
}
