using UnityEngine;

/// <summary>
/// Countdown of a timed mission, one in each such mission's environment. It starts from time_limit
/// whenever the environment is enabled, runs only while the mission continues, and fails the
/// mission when it reaches 0.
/// </summary>
public class Timer : MonoBehaviour {
    public float time_limit = 60;
    public float CountDown;
    bool stopped;
    canvas_handler Canvas_Handler;

    void OnEnable() {
        CountDown = time_limit;
        stopped = false;
    }

    void Start() {
        Canvas_Handler = FindObjectOfType<canvas_handler>();
    }

    void Update() {
        if (canvas_handler.mission_continue && !stopped) {
            CountDown -= Time.deltaTime;
            if (CountDown <= 0) {
                CountDown = 0;
                stopped = true;
                Canvas_Handler.Mission_Failed_Fn();
                Canvas_Handler.Mission_Failed_sound();
            }
        }
    }

    /// <summary>
    /// Holds the time left, which the finish then reads for the stars.
    /// </summary>
    public void Stop_Timer() {
        stopped = true;
    }
}
