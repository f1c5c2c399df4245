/*
 * Shows the level number, name and goal time on the HUD, and fades them out when asked. Start
 * finds the three Text objects by name and fills them from the level info and
 * UI_LevelTimer.BuildParTimeString. After StartFadeOut, each frame lowers one shared alpha by half
 * a unit per second, so a full fade takes two seconds. Once the alpha drops below zero, all three
 * texts and the goal time's child Image are disabled. Hide skips the fade by setting the alpha
 * below zero directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelSummary : MonoBehaviour
{
    private Text levelNumber, levelName;
    private Text levelGoalTime;
    private float curAlpha;
    private bool isFadingOut;

    // Start is called before the first frame update
    void Start()
    {
        isFadingOut = false;
        curAlpha = 1.0f;

        GameObject levelNumberObject = GameObject.Find(Game_Constants.HUD_LEVEL_NUMBER_NAME);
        if (levelNumberObject)
        {
            levelNumber = levelNumberObject.GetComponent<Text>();
        }

        GameObject levelNameObject = GameObject.Find(Game_Constants.HUD_LEVEL_NAME_NAME);
        if (levelNameObject)
        {
            levelName = levelNameObject.GetComponent<Text>();
        }

        GameObject levelGoalTimeObject = GameObject.Find(Game_Constants.HUD_LEVEL_GOAL_TIME_NAME);
        if (levelGoalTimeObject)
        {
            levelGoalTime = levelGoalTimeObject.GetComponent<Text>();
        }


        levelNumber.text = "Level " + Game_Utils.GetLevelInfo().levelNumber;
        levelName.text = Game_Utils.GetLevelInfo().levelName;
        levelGoalTime.text = "Goal Time: " + UI_LevelTimer.BuildParTimeString();
    }

    // Update is called once per frame
    void Update()
    {
        if (isFadingOut)
        {
            curAlpha -= Time.deltaTime * 0.5f;
        }

        // This check runs every frame, so after Hide the texts switch off on the next Update even
        // if no fade was started.
        if (curAlpha < 0.0f)
        {
            levelNumber.enabled = false;
            levelName.enabled = false;
            levelGoalTime.enabled = false;
            levelGoalTime.GetComponentInChildren<Image>().enabled = false;
        }

        // Alpha is applied only while a text is enabled, so disabled texts keep whatever color
        // they had last.
        if (levelNumber.enabled)
        {
            Color textColor = levelNumber.color;
            textColor.a = curAlpha;
            levelNumber.color = textColor;
        }

        if (levelName.enabled)
        {
            Color textColor = levelName.color;
            textColor.a = curAlpha;
            levelName.color = textColor;
        }

        if (levelGoalTime.enabled)
        {
            Color textColor = levelGoalTime.color;
            textColor.a = curAlpha;
            levelGoalTime.color = textColor;
            levelGoalTime.GetComponentInChildren<Image>().color = textColor;
        }
    }

    public void StartFadeOut()
    {
        isFadingOut = true;
    }

    public void Hide()
    {
        curAlpha = -0.1f;
    }
}
