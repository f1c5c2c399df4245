/*
 * Restarts the current level in place, without reloading the scene. Start caches the spawn point
 * and the player's arms controller. RestartLevel moves the player back to the spawn point and
 * zeroes its motion, then releases both arms. It then brings collectibles back, resets the timer,
 * hides the trajectory dots, rewinds moving obstacles and resets the victory state. Only after all
 * that does it unpause.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_RestartButton : MonoBehaviour
{
    Level_PlayerSpawnPoint playerSpawner;
    Player_ArmsController playerArms;

    // Start is called before the first frame update
    void Start()
    {
        GameObject playerSpawnPointObject = GameObject.Find(Game_Constants.PLAYER_SPAWN_POINT_OBJECT_NAME);
        if (playerSpawnPointObject)
        {
            playerSpawner = playerSpawnPointObject.GetComponent<Level_PlayerSpawnPoint>();
        }

        playerArms = Game_Utils.GetPlayer().GetComponent<Player_ArmsController>();
    }

    public void RestartLevel()
    {
        // In the camera's overview mode the button only unpauses and leaves the level as it is.
        if (Camera.main.GetComponent<Level_VerticalCamera>().GetCurrentMode() == Level_VerticalCamera.CameraMode.CAMERA_MODE_OVERVIEW)
        {
            Game_Utils.GetPauseManager().UnpauseGame();
            return;
        }
        playerSpawner.ResetPlayerPosition();
        Game_Utils.GetPlayer().GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Game_Utils.GetPlayer().GetComponent<Rigidbody2D>().angularVelocity = 0.0f;

        playerArms.LetBothArmsGo();

        ResetApples();
        ResetTimer();
        HideAllTrajectoryDots();
        ResetMovingObstacles();
        ResetVictoryUI();

        Game_Utils.GetPauseManager().UnpauseGame();
    }

    void ResetApples()
    {
        GameObject appleText = GameObject.Find(Game_Constants.COLLECTIBLE_COUNTER_OBJECT_NAME);
        if (appleText)
        {
            UI_CollectibleCounter collectibleCounter = appleText.GetComponent<UI_CollectibleCounter>();
            if (collectibleCounter)
            {
                GameObject[] collectibles = collectibleCounter.GetCollectibles();
                // These are the objects the counter saved at its Start, so collected items come
                // back and the counter no longer counts them as collected.
                foreach (GameObject a in collectibles)
                {
                    a.SetActive(true);
                }
            }
        }
    }

    void ResetTimer()
    {
        GameObject levelTimerObject = GameObject.Find(Game_Constants.HUD_LEVEL_TIMER_OBJECT_NAME);
        if (levelTimerObject)
        {
            levelTimerObject.GetComponent<UI_LevelTimer>().ResetTimer();
        }
    }

    void HideAllTrajectoryDots()
    {
        // Find returns only active objects, so deactivating each match lets the next Find reach
        // another one. The loop ends when no active match is left.
        for (GameObject dotObject = GameObject.Find(Game_Constants.TRAJECTORY_DOTS_OBJECT_NAME); dotObject != null; dotObject = GameObject.Find(Game_Constants.TRAJECTORY_DOTS_OBJECT_NAME))
        {
            dotObject.SetActive(false);
        }
    }

    void ResetVictoryUI()
    {
        Game_Utils.GetVictoryManager().Reset();
    }

    void ResetMovingObstacles()
    {
        foreach (Prop_MoveBackAndForth movingObstacle in FindObjectsOfType<Prop_MoveBackAndForth>())
        {
            movingObstacle.Reset();
        }
    }
}
