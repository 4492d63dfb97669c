/*
 * Mission start trigger. When the player's collider enters, it plays the assign sound and kills
 * the car's engine. Two seconds later it opens the canvas_handler panel for mission_Assign_no and
 * passes that mission's stored star count. Only colliders tagged Player_Collider react, and the
 * canvas_handler must exist in the scene when Start runs.
 */
using UnityEngine;

public class mission_assign : MonoBehaviour {
    /// <summary>
    /// Zero-based mission index; Star_Got maps only the values 0 to 19 to stored star keys.
    /// </summary>
    public int mission_Assign_no;
    canvas_handler Canvas_Handler;

    void Start() {
        Canvas_Handler = FindObjectOfType<canvas_handler>();
    }
    void Update() {

    }

    void OnTriggerEnter(Collider col) {
        if (col.tag == "Player_Collider") {
            Canvas_Handler.Mission_Assign_sound();
            col.transform.root.GetComponent<RCC_CarControllerV3>().KillEngine();
            Invoke("Active_Panel",2f);

        }
    }
    /// <summary>
    /// Runs through Invoke two seconds after the trigger; the panel is opened first and the star
    /// count is sent to it afterwards.
    /// </summary>
    void Active_Panel() {
        Canvas_Handler.Mission_Assign_panel(mission_Assign_no);
        Star_Got();
    }
    /// <summary>
    /// Index n reads PlayerPrefs key StarM(n+1), so index 0 reads StarM1 and index 19 reads
    /// StarM20. A key that was never written yields 4, which is passed on unchanged. Any other
    /// index matches no branch, so no star count is sent.
    /// </summary>
    void Star_Got() {
        if (mission_Assign_no == 0) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM1", 4));
        }
        else if (mission_Assign_no == 1) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM2", 4));
        }
        else if (mission_Assign_no == 2) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM3", 4));
        }
        else if (mission_Assign_no ==3) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM4", 4));
        }
        else if (mission_Assign_no == 4) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM5", 4));
        }
        else if (mission_Assign_no == 5) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM6", 4));
        }
        else if (mission_Assign_no == 6) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM7", 4));
        }
        else if (mission_Assign_no == 7) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM8", 4));
        }
        else if (mission_Assign_no == 8) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM9", 4));
        }
        else if (mission_Assign_no == 9) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM10", 4));
        }
        else if (mission_Assign_no == 10) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM11", 4));
        }
        else if (mission_Assign_no == 11) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM12", 4));
        }
        else if (mission_Assign_no == 12) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM13", 4));
        }
        else if (mission_Assign_no == 13) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM14", 4));
        }
        else if (mission_Assign_no == 14) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM15", 4));
        }
        else if (mission_Assign_no == 15) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM16", 4));
        }
        else if (mission_Assign_no == 16) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM17", 4));
        }
        else if (mission_Assign_no == 17) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM18", 4));
        }
        else if (mission_Assign_no == 18) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM19", 4));
        }
        else if (mission_Assign_no == 19) {
            Canvas_Handler.Stars_on_Massign(PlayerPrefs.GetInt("StarM20", 4));
        }
    }
}
