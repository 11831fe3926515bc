/*
 * Counts down the story level's time limit. Survival mode disables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    public float levelTime;
    private float timer;
    private int minutes, seconds;
    private string timeNow;
    public Text timerText;
    public float[] levelsTime;
    public Text totalTimeTextObjectiveDialogue;

    void Start()
    {
        if (Constants.levelMode == "SurvivalMode")
        {
            gameObject.SetActive(false);
        }
        else
        {
            // The limit is levelsTime for the 1-based level in seconds: 95 gives 1:35. Seconds are
            // not zero-padded, so 65 shows as 1:5.
            timer = levelsTime[Constants.level - 1];
            minutes = (int)timer / 60;
            seconds = (int)timer % 60;
            if (totalTimeTextObjectiveDialogue)
            {
                totalTimeTextObjectiveDialogue.text = "" + minutes + ":" + seconds + "min";
            }
        }
    }

    void Update()
    {
        if (!Constants.GameFailed && !Constants.timeUp && !Constants.GameCompleted)
        {
            // The timer stops once any end flag is set.
            timer -= Time.deltaTime;
            minutes = (int)timer / 60;
            seconds = (int)timer % 60;
        }

        // (int) truncates, so time up fires as soon as less than one second remains. It reuses the
        // failure path with the timeUp flag set.
        if (!Constants.timeUp && minutes == 0 && seconds == 0)
        {
            Constants.timeUp = true;
            GameUIController.instance.GameFailed();
        }
        timerText.text = "" + minutes + " : " + seconds;
    }
}
