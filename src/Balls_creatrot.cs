using UnityEngine;

/// <summary>
/// Mission 16: shows one ball at a time, at the next of points, as a child of this environment so
/// that checkPoint_course finds this script through its root. Picking the last ball completes the
/// mission with three stars.
/// </summary>
public class Balls_creatrot : MonoBehaviour {
    public GameObject Ball;
    public Transform[] points;
    public AudioClip Pickup_Clip;
    /// <summary>
    /// Static, as checkPoint_course counts the picked balls through the class; every enable restarts
    /// it at zero.
    /// </summary>
    public static int checkPoint_counter;
    GameObject ball;
    canvas_handler Canvas_Handler;

    void OnEnable() {
        Canvas_Handler = FindObjectOfType<canvas_handler>();
        checkPoint_counter = 0;
        Creat_checkpoint();
    }

    public void Creat_checkpoint() {
        if (checkPoint_counter < points.Length) {
            ball = Instantiate(Ball, points[checkPoint_counter].position, Quaternion.identity, transform);
            Canvas_Handler.Find_Arrow_target();
        }
        else {
            Canvas_Handler.Mission_Completed_Fn(3);
            Canvas_Handler.Mission_complete_sound();
        }
    }

    public void Pickup_Clip_play() {
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(Pickup_Clip, 1);
    }

    /// <summary>
    /// Removes a ball still waiting when the mission closes.
    /// </summary>
    void OnDisable() {
        if (ball != null) {
            Destroy(ball);
        }
    }
}
