/*
 * Sets up one level's entry on the level select screen from saved PlayerPrefs values under keys
 * that start with "Level N_". At Start, three badge flags pick a full or faint alpha for each
 * badge sprite. The saved best time is shown as minutes:seconds. The button is locked unless the
 * previous level has a saved best time. A best time above zero also turns on the check mark.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_LevelSelectButton : MonoBehaviour
{
    public int levelNumber;
    public Text bestTimeText;
    public Text levelNameText;
    public GameObject masteryBadge;
    public GameObject timeBadge;
    public GameObject appleBadge;
    public GameObject checkMark;

    // Start is called before the first frame update
    void Start()
    {
        // Load badge states
        int timeBadgeStatus = PlayerPrefs.GetInt("Level " + levelNumber + "_TimeBadge");

        // GetInt without a default returns 0 for a missing key, so a badge that was never earned
        // stays at 0.2 alpha.
        if (timeBadgeStatus == 1)
        {
            timeBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            timeBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.2f);
        }

        int appleBadgeStatus = PlayerPrefs.GetInt("Level " + levelNumber + "_AppleBadge");

        if (appleBadgeStatus == 1)
        {
            appleBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            appleBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.2f);
        }

        int masteryBadgeStatus = PlayerPrefs.GetInt("Level " + levelNumber + "_MasteryBadge");

        if (masteryBadgeStatus == 1)
        {
            masteryBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            masteryBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.2f);
        }

        // Calculate the minutes and seconds from the total seconds
        float bestTimeStatus = PlayerPrefs.GetFloat("Level " + levelNumber + "_BestTime", 0f);

        // A best time of 0 means the level was never completed, because 0 is also the value read
        // when the key is missing.
        if (bestTimeStatus > 0)
        {
            // For example, 125.7 truncates to 125 seconds, which is 2 minutes and 5 seconds; D2
            // pads the seconds, so the text is "2:05".
            int totalSeconds = (int)bestTimeStatus;
            int minutes = totalSeconds / 60;
            int seconds = totalSeconds % 60;

            string time = minutes + ":" + seconds.ToString("D2");
            bestTimeText.text = "Best Time: " + time;
        }
        else
        {
            bestTimeText.text = "Best Time: N/A";
            bestTimeText.color = new Color(1f, 1f, 1f, 0.25f);
        }

        // Level 1, or any lower number, has no previous level, so it is always interactable.
        if (levelNumber > 1)
        {
            float previousLevelTimeStatus = PlayerPrefs.GetFloat("Level " + (levelNumber - 1) + "_BestTime", 0f);

            // A locked level overwrites the badge and text alphas set above with 0.1, which is why
            // this check comes after them.
            if (previousLevelTimeStatus == 0)
            {
                levelNameText.color = new Color(1f, 1f, 1f, 0.1f);
                bestTimeText.color = new Color(1f, 1f, 1f, 0.1f);
                GetComponent<Button>().interactable = false;

                timeBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.1f);
                appleBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.1f);
                masteryBadge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.1f);
            }
            else
            {
                levelNameText.color = new Color(1f, 1f, 1f, 1f);
                GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            levelNameText.color = new Color(1f, 1f, 1f, 1f);
            GetComponent<Button>().interactable = true;
        }

        if (bestTimeStatus > 0)
        {
            checkMark.SetActive(true);
        }
        else
        {
            checkMark.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
