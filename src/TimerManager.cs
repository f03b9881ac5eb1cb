/*
 * Counts a level timer down from startTime seconds, one whole second at a time, showing it as
 * mm:ss and ending the run as a loss when it passes zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimerManager : MonoBehaviour
{
    public static TimerManager instance;

    private int currentTimer;
    [SerializeField] private int startTime;

    [SerializeField] Text timerUI;

    float secondTimer = 1;

    private void Start()
    {
        currentTimer = startTime;

        SetUI();
    }

    private void DecreaseTimer()
    {
        currentTimer--;

        // The loss fires one tick after 00:00 is shown, so the zero second stays on screen for a
        // full second.
        if (currentTimer == -1)
        {
            GameManager.instance.OnLost();
            PlayerPrefs.SetInt("success", 0);
            SceneManager.LoadScene("ResultScene");
        }

        SetUI();
    }

    private void Update()
    {
        secondTimer -= Time.deltaTime;

        if (secondTimer <= 0)
        {
            // Resetting to 1 rather than adding 1 drops the frame's overshoot, so a tick can run
            // slightly longer than a second.
            secondTimer = 1;
            DecreaseTimer();
        }
    }

    private void SetUI()
    {
        if (currentTimer < 0)
        {
            return;
        }

        // 75 seconds gives 01:15 in white; 59 gives 00:59 in red, since red marks anything under a
        // minute.
        int minutes = currentTimer / 60;
        int seconds = currentTimer % 60;

        string minutesS = minutes.ToString();
        string secondsS = seconds.ToString();

        if (minutesS.Length == 1)
        {
            minutesS = '0' + minutesS;
        }

        if (secondsS.Length == 1)
        {
            secondsS = '0' + secondsS;
        }

        timerUI.text = minutesS + ':' + secondsS;

        if (minutes == 0)
        {
            timerUI.color = Color.red;
        }
        else
        {
            timerUI.color = Color.white;
        }
    }

    public int GetCurrentTime()
    {
        return currentTimer;
    }
}
