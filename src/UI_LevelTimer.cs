/*
 * Runs the level clock on the HUD and compares it with the level's par time. Start finds the timer
 * text and goal text by name. The clock stays at zero until StartTimer or ResetTimer sets
 * isTiming, and it stops once the victory manager reports a win. Times are shown as minutes and
 * zero-padded seconds. IsUnderGoalTime lets callers check the elapsed time against par.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelTimer : MonoBehaviour
{
    float currentTimeSeconds;

    Text timerText, goalTimeText;
    bool isTiming;

    // Start is called before the first frame update
    void Start()
    {
        timerText = GameObject.Find(Game_Constants.HUD_LEVEL_TIMER_TEXT_NAME).GetComponent<Text>();
        goalTimeText = GameObject.Find(Game_Constants.HUD_LEVEL_GOAL_TIME_TEXT_NAME).GetComponent<Text>();
        isTiming = false;
        currentTimeSeconds = 0.0f;

        timerText.text = "0:00";
        goalTimeText.text = BuildParTimeString();
    }

    // Update is called once per frame
    void Update()
    {
        if (Game_Utils.GetVictoryManager().IsVictorious())
        {
            isTiming = false;
        }

        if (isTiming)
        {
            currentTimeSeconds += Time.deltaTime;

            int totalSeconds = (int)currentTimeSeconds;
            int minutes = totalSeconds / 60;
            int seconds = totalSeconds % 60;

            // For example, with a par of 1:30 (90 s) the text turns yellow after 80 s and red
            // after 91 s. Red is tested first, so it wins.
            int parTime = Game_Utils.GetLevelParTimeMinutesComponent() * 60 + Game_Utils.GetLevelParTimeSecondsComponent();

            if (currentTimeSeconds > parTime + 1)
            {
                timerText.color = Color.red;
            }
            else if ((parTime - currentTimeSeconds) < 10.0f)
            {
                timerText.color = Color.yellow;
            }

            timerText.text = BuildCurrentTimeString();
        }
    }

    public void StartTimer()
    {
        isTiming = true;
    }

    public void ResetTimer()
    {
        currentTimeSeconds = 0.0f;
        // Green puts back the starting color, because Update only ever sets red or yellow.
        timerText.color = Color.green;
        isTiming = true;
    }

    public static string BuildParTimeString()
    {
        int minutesComponent = Game_Utils.GetLevelParTimeMinutesComponent();
        int secondsComponent = Game_Utils.GetLevelParTimeSecondsComponent();

        return minutesComponent + ":" + secondsComponent.ToString("D2");
    }

    string BuildCurrentTimeString()
    {
        int totalSeconds = (int)currentTimeSeconds;
        int minutes = totalSeconds / 60;
        int seconds = totalSeconds % 60;

        return minutes + ":" + seconds.ToString("D2");
    }

    public bool IsUnderGoalTime()
    {
        int parTime = Game_Utils.GetLevelParTimeMinutesComponent() * 60 + Game_Utils.GetLevelParTimeSecondsComponent();
        // Flooring matches the whole seconds shown on screen, so 90.9 s still counts as within a
        // 90 s par.
        return Mathf.Floor(currentTimeSeconds) <= parTime;
    }

    public float GetCurrentTimeSeconds()
    {
        return currentTimeSeconds;
    }
}
