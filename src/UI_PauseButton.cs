/*
 * Pauses the game when this UI element is clicked through the event system, unless the victory
 * manager reports that the level is won. If no pause manager is returned, the click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_PauseButton : MonoBehaviour, IPointerClickHandler
{
    Level_VictoryManager levelVictory;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Game_Utils.GetVictoryManager().IsVictorious())
        {
            return;
        }

        Level_PauseManager pauseManager = Game_Utils.GetPauseManager();
        if (pauseManager)
        {
            pauseManager.PauseGame();
        }
    }
}
