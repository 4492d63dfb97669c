/*
 * Goal trigger for a mission. When the player's collider enters, it marks the mission complete
 * through canvas_handler's static flag, turns off the camera script, kills the car's engine, plays
 * the completion sound and grades the run with Stars_Got. The grade is passed to canvas_handler
 * one second later in m_Comp. The MainCamera, canvas_handler and Timer lookups in Start must find
 * objects in the scene before any trigger fires.
 */
using UnityEngine;

public class Mission_handler : MonoBehaviour {
    GameObject camera,d_heli;
    public int mission_no;
    canvas_handler Canvas_Handler;
    Timer timer;
    int stars;
    public GameObject Destroyed_heli;
    // Start is called before the first frame update
    void Start() {
        camera = GameObject.FindGameObjectWithTag("MainCamera");
        Canvas_Handler = FindObjectOfType<canvas_handler>();
        timer = FindObjectOfType<Timer>();
    }

    // Update is called once per frame
    void Update() {

    }
    void OnTriggerEnter(Collider col) {
        if(col.tag == "Player_Collider") {
            canvas_handler.Mission_Completed_bool = true;
            camera.GetComponent<RCC_Camera>().enabled = false;
            col.transform.root.GetComponent<RCC_CarControllerV3>().KillEngine();
            Canvas_Handler.Mission_complete_sound();
            Stars_Got();
            Invoke("m_Comp", 1);
            // Mission 18 spawns the destroyed-helicopter prefab at this spot, pushes it with an
            // explosion force, and stops the spline movement on this object's parent.
            if (mission_no == 18) {
                d_heli = Instantiate(Destroyed_heli, transform.position, transform.rotation);
                d_heli.GetComponent<Rigidbody>().AddExplosionForce(50,d_heli.transform.position,50);
                transform.parent.GetComponent<SWS.splineMove>().enabled = false;
            }
        }
        else if(mission_no==5){
            Distance_calculator.race_Pos++;
            if(Distance_calculator.race_Pos == 3) {
                if (!canvas_handler.mission_continue)
                  return;
                  Canvas_Handler.Mission_Failed_Fn();
                Canvas_Handler.Mission_Failed_sound();
            }
        }
    }
    void m_Comp() {
        Canvas_Handler.Mission_Completed_Fn(stars);
    }
    /// <summary>
    /// Sets stars from 1 to 3 from shared statics, using strict thresholds. For a timed mission,
    /// CountDown 22 gives 3, 17 gives 2 and 15 gives 1. Mission 2 with CountDown 25 and 6
    /// checkpoints gets 2, since 6 is not above 7. Mission numbers outside every group leave stars
    /// unchanged.
    /// </summary>
    void Stars_Got() {
        if (mission_no == 1 || mission_no == 7||mission_no==9|| mission_no == 14 || mission_no == 17 || mission_no == 18 || mission_no == 19) {
            if (timer.CountDown > 20) {
                stars = 3;
            }
            else if (timer.CountDown > 15) {
                stars = 2;
            }
            else {
                stars = 1;
            }
        }
        else if (mission_no == 2 || mission_no == 15) {
            if (timer.CountDown > 20 && checkPoint_course.checkPointCrossed > 7) {
                stars = 3;
            }
            else if (timer.CountDown > 15 && checkPoint_course.checkPointCrossed > 5) {
                stars = 2;
            }
            else {
                stars = 1;
            }
        }
        else if (mission_no == 3 || mission_no == 4 || mission_no == 11) {
            if (Distance_calculator.max_distance < 30) {
                stars = 3;
            }
            else if (Distance_calculator.max_distance < 40) {
                stars = 2;
            }
            else {
                stars = 1;
            }
        }
        else if (mission_no == 5) {
            if (Distance_calculator.race_Pos == 0) {
                stars = 3;
            }
            else if (Distance_calculator.race_Pos == 1) {
                stars = 2;
            }
            else {
                stars = 1;
            }
        }
        else if (mission_no == 6 || mission_no == 10 || mission_no == 13) {
            if (Distance_calculator.race_Pos == 3) {
                stars = 3;
            }
            else if (Distance_calculator.race_Pos == 2) {
                stars = 2;
            }
            else {
                stars = 1;
            }
        }
        else if (mission_no == 20) {
            // With race_Pos 1 and CountDown 18, the second test gives 2. With race_Pos 3 and
            // CountDown 12, neither test passes, so the result is 1.
            if (Distance_calculator.race_Pos == 3 && timer.CountDown > 20) {
                stars = 3;
            }
            else if (Distance_calculator.race_Pos == 2 || timer.CountDown > 15) {
                stars = 2;
            }
            else {
                stars = 1;
            }
        }
        else if (mission_no == 12) {
            if (timer.CountDown > 10) {
                stars = 3;
            }
            else if (timer.CountDown > 5) {
                stars = 2;
            }
            else {
                stars = 1;
            }
        }
        
        
    }
    /// <summary>
    /// Removes the spawned wreck when this object is disabled.
    /// </summary>
    void OnDisable() {
        if (mission_no == 18 && d_heli != null) {
            Destroy(d_heli);
        }
    }
}
