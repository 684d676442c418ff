using UnityEngine;
using UnityEngine.UI;

public class TimingController : MonoBehaviour {

    public Text timingText;
    public float TotalTime = 3f;
    private bool IsCounting;

    /// <summary>
    /// Starts or stops the countdown.
    /// </summary>
    public void Ticking(bool b)
    {
        if (b)
        {
            IsCounting = true;
        }
        else
        {
            IsCounting = false;
        }
    }

    /// <summary>
    /// Adds extra time to the countdown.
    /// </summary>
    public void AddTime(float t)
    {
        TotalTime += t;
    }
    /// <summary>
    /// Resets the timer to 3 seconds and starts it.
    /// </summary>
    public void RestartTimer()
    {
        // Always restarts at 3 seconds, whatever TotalTime was set to in the inspector.
        TotalTime = 3;
        IsCounting = true;
    }
    void Update()
    {
        if (!IsCounting)
            return;
        if (TotalTime > 0)
        {
            TotalTime -= Time.deltaTime;
            if (TotalTime <= 0)
            {
                IsCounting = false;
                // Counting stops first, so GameOver is sent only once per run.
                SendMessage("GameOver");
            }
            int Timer = Mathf.RoundToInt(TotalTime);

            // Rounded and zero-padded, so 2.6 seconds shows "TIME - 03".
            timingText.text = ("TIME - " + Timer.ToString().PadLeft(2, '0'));
        }
    }
}
