/*
 * Unpauses the game when this UI element is clicked. If no pause manager is returned, the click
 * does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ResumeButton : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Level_PauseManager pauseManager = Game_Utils.GetPauseManager();
        if (pauseManager)
        {
            pauseManager.UnpauseGame();
        }
    }
}
