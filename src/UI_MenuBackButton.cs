/*
 * When CloseMenu is called, hides the menu by deactivating menuParentObject.
 */
using UnityEngine;

public class UI_MenuBackButton : MonoBehaviour
{

    public GameObject menuParentObject;
    public void CloseMenu()
    {
        menuParentObject.SetActive(false);
    }
}
