/*
 * Runs distance-based chase, escape and race missions, with the behaviour picked by Mission_no.
 * OnEnable resets the shared statics and sets up the scene objects for the mission. A player
 * trigger then starts the opponent or race cars, either at once or after a two-second Invoke.
 * Update measures the player-to-opponent distance every frame while start_calculate is set, and
 * sends each mission to its own pass or fail rule. OnDisable stops the AI cars, restores
 * RoadLights and hides every UI object this component shows.
 */
using UnityEngine;

using UnityEngine.UI;

using TextFx;
public class Distance_calculator : MonoBehaviour
{
    public GameObject Player;
    public GameObject opponent ;
    public GameObject distance_text;
    public GameObject max_dist_text;
    public GameObject Bar;
    public GameObject ins_Text;
    public GameObject RoadLights;
    public GameObject EndPoint;
    bool start_calculate = false;
    float distance;
    /// <summary>
    /// Static, so other scripts can read the farthest distance reached; OnEnable resets it to 0 on
    /// every activation.
    /// </summary>
    public static float max_distance;
     canvas_handler Canvas_Handler;
   public int Mission_no;
    public GameObject[] RaceCars;
    /// <summary>
    /// Static star or position result read by other code. It is reset to 0 for missions 5, 6, 10,
    /// 13 and 20 on enable, and set to 1 to 3 by Stars_for_M6 or Stars_for_M10.
    /// </summary>
    public static int race_Pos = 0;
    Timer timer;
    /// <summary>
    /// Runs on every activation, so a re-enabled mission restarts with start_calculate off and
    /// max_distance at 0 before any trigger can fire.
    /// </summary>
    private void OnEnable()
    {
        start_calculate = false;
        max_distance = 0;
        // Missions not listed here, such as 3, 4, 11 and 18, get no scene setup beyond the two
        // resets above.
        if (Mission_no == 5)
        {
            race_Pos = 0;
        }
        else if(Mission_no == 6 || Mission_no == 10 || Mission_no == 13)
        {
            race_Pos = 0;
            Bar.SetActive(true);
            // Child 0 of Bar is the Image whose fillAmount acts as the closeness meter; starting
            // it at 0 gives the Behave_for_ methods a full range to fill.
            Bar.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
            opponent.SetActive(true);
            RoadLights.SetActive(false);

        }
        else if(Mission_no == 14)
        {
            RoadLights.SetActive(false);
        }
        else if(Mission_no == 17)
        {
            // Missions 17 and 20 use this object's BoxCollider as the trigger point and tag it
            // LookAtTarget. OnTriggerEnter later untags it, and the restart methods disable the
            // collider so it cannot fire twice.
            gameObject.GetComponent<BoxCollider>().enabled = true;
            gameObject.tag = "LookAtTarget";
            opponent.SetActive(false);
        }
        else if(Mission_no == 20)
        {
            opponent.SetActive(true);
            opponent.transform.GetChild(6).gameObject.SetActive(false);
            gameObject.tag = "LookAtTarget";

            gameObject.GetComponent<BoxCollider>().enabled = true;
            EndPoint.SetActive(false);
            timer = FindObjectOfType<Timer>();
            race_Pos = 0;
        }
        if(Mission_no == 6)
        {
            EndPoint.SetActive(false);
        }


    }
    void Start()
    {
        // Cached once because the Behave_for_ methods and the restart methods call into it on
        // later frames.
        Canvas_Handler = FindObjectOfType<canvas_handler>();
    }

    // Update is called once per frame
    void Update()
    {
        // start_calculate is set only by OnTriggerEnter (missions 3, 4, 11, 13), check (6, 10) or
        // Start_car_again_M20 (20). It is cleared whenever a mission passes or fails.
        if (start_calculate)
        {
            distance = Vector3.Distance(Player.transform.position, opponent.transform.position);
            // The "00" format rounds to a whole number with at least two digits: 7.4 shows "07"
            // and 123.6 shows "124".
            distance_text.transform.GetChild(0).GetComponent<Text>().text = distance.ToString("00");
            if (Mission_no == 6)
            {
               Behave_for_M6();
            }
            else if(Mission_no == 10)
            {
                Behave_for_M10();
            }
            else if(Mission_no == 13)
            {
                Behave_for_M13();
            }
            else if(Mission_no == 20)
            {
                Behave_for_M20();
            }
            else
            {
                if(!max_dist_text.activeInHierarchy)
                {
                    max_dist_text.transform.GetChild(1).GetComponent<Text>().text = "Max Distance: ";
                    max_dist_text.SetActive(true);
                }
                if (max_distance < distance)
                {
                    max_distance = distance;
                    max_dist_text.transform.GetChild(0).GetComponent<Text>().text = max_distance.ToString("00");
                }
                if (distance > 50)
                {
                    Player.GetComponent<RCC_CarControllerV3>().KillEngine();
                    Canvas_Handler.Mission_Failed_Fn();
                    Canvas_Handler.Mission_Failed_sound();
                    // Clearing the flag stops Update from calling the fail handlers again on the
                    // next frame.
                    start_calculate = false;
                }
            }
            
        }
       
    }
    private void OnTriggerEnter(Collider col)
    {
        // Only objects tagged Player_Collider start a mission; other colliders entering the
        // trigger are ignored.
        if(col.tag == "Player_Collider")
        {
            if (Mission_no == 3 || Mission_no == 11 || Mission_no == 13)
            {
                opponent.GetComponent<SWS.splineMove>().enabled = true;
                // Player is looked up again here rather than kept from the Inspector, so the
                // distance is measured to the active RCC car.
                Player = FindObjectOfType<RCC_CarControllerV3>().gameObject;
                start_calculate = true;
                distance_text.SetActive(true);

            }
            else if(Mission_no == 4 )
            {
                opponent.GetComponent<RCC_CarControllerV3>().enabled = true;
                opponent.GetComponent<RCC_AICarController>().enabled = true;
                Player = FindObjectOfType<RCC_CarControllerV3>().gameObject;
                start_calculate = true;
                distance_text.SetActive(true);
            }
            else if(Mission_no == 5)
            {

                RaceCars[0].GetComponent<RCC_CarControllerV3>().enabled = true;
                RaceCars[0].GetComponent<RCC_AICarController>().enabled = true;

                RaceCars[1].GetComponent<RCC_CarControllerV3>().enabled = true;
                RaceCars[1].GetComponent<RCC_AICarController>().enabled = true;

                RaceCars[2].GetComponent<RCC_CarControllerV3>().enabled = true;
                RaceCars[2].GetComponent<RCC_AICarController>().enabled = true;
            }
            else if(Mission_no == 6 || Mission_no == 10 )
            {
                // The string must match the method name exactly. Renaming check silently stops
                // missions 6 and 10 from starting.
                Invoke("check", 2);
            }
            else if(Mission_no == 14)
            {
                opponent.GetComponent<RCC_CarControllerV3>().enabled = true;
                opponent.GetComponent<RCC_AICarController>().enabled = true;
            }
            else if(Mission_no == 17)
            {
                Player = FindObjectOfType<RCC_CarControllerV3>().gameObject;
                
                Player.GetComponent<RCC_CarControllerV3>().KillEngine();
                if (!ins_Text.activeSelf)
                {
                    ins_Text.SetActive(true);
                }
                ins_Text.transform.GetChild(0).GetComponent<TextFxUGUI>().SetText("Now go back to place ");
                ins_Text.transform.GetChild(0).GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0, 0);
                opponent.SetActive(true);
                gameObject.tag = "Untagged";
                // After two seconds the player's engine restarts and the opponent AI begins the
                // chase.
                Invoke("Start_car_again", 2);
            }
            else if (Mission_no == 18)
            {
                opponent.GetComponent<SWS.splineMove>().enabled = true;
            }
            else if (Mission_no == 20)
            {
                Player = FindObjectOfType<RCC_CarControllerV3>().gameObject;
                Player.GetComponent<RCC_CarControllerV3>().KillEngine();
                Canvas_Handler.DeactiveArrow();
                // If the shared mission_continue flag is false, the player stays with a killed
                // engine and the countdown never starts.
                if (!canvas_handler.mission_continue)
                {
                    return;
                }

                
                    if (!ins_Text.activeSelf)
                    {
                        ins_Text.SetActive(true);
                    }
                    ins_Text.transform.GetChild(0).GetComponent<TextFxUGUI>().SetText("Run from Police ");
                    ins_Text.transform.GetChild(0).GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0, 0);
                    // Uses the Timer found in OnEnable for mission 20; if this method runs for
                    // mission 20 without that OnEnable having run, timer is null.
                    timer.Stop_Timer();
                    opponent.transform.GetChild(6).gameObject.SetActive(true);
                    gameObject.tag = "Untagged";
                    Invoke("Start_car_again_M20", 2);
            }
        }
    }
    /// <summary>
    /// Delayed start for missions 6 and 10. It begins distance tracking, shows the readout and
    /// enables the opponent's car and AI controllers together.
    /// </summary>
    void check()
    {
        start_calculate = true;
        distance_text.SetActive(true);
        Player = FindObjectOfType<RCC_CarControllerV3>().gameObject;
        opponent.GetComponent<RCC_CarControllerV3>().enabled = true;
        opponent.GetComponent<RCC_AICarController>().enabled = true;
    }
    /// <summary>
    /// Finishes the mission 17 pause. It restarts the player's engine that OnTriggerEnter killed
    /// and points the arrow at a new target. It also disables the trigger collider so the player
    /// cannot set it off again.
    /// </summary>
    void Start_car_again()
    {
        Player.GetComponent<RCC_CarControllerV3>().StartEngine();
        Canvas_Handler.Find_Arrow_target();
        gameObject.GetComponent<BoxCollider>().enabled = false;
        opponent.GetComponent<RCC_CarControllerV3>().enabled = true;
        opponent.GetComponent<RCC_AICarController>().enabled = true;
    }
    /// <summary>
    /// Finishes the mission 20 pause. It restarts the player, starts the opponent AI and resets Bar
    /// to 0. It then turns on start_calculate so Update routes to Behave_for_M20.
    /// </summary>
    void Start_car_again_M20()
    {
        Player.GetComponent<RCC_CarControllerV3>().StartEngine();
        gameObject.GetComponent<BoxCollider>().enabled = false;
        opponent.GetComponent<RCC_CarControllerV3>().enabled = true;
        opponent.GetComponent<RCC_AICarController>().enabled = true;
        distance_text.SetActive(true);
        Bar.SetActive(true);
        Bar.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;
        start_calculate = true;
    }
    private void OnDisable()
    {
        // Undoes what OnTriggerEnter and OnEnable turned on, so a mission left part-way leaves no
        // AI car driving and no scene lights switched off.
        if (Mission_no == 3 || Mission_no == 11 || Mission_no == 13)
        {
            opponent.GetComponent<SWS.splineMove>().enabled = false;
            if (Mission_no == 13 && RoadLights != null)
            {
                RoadLights.SetActive(true);
            }
        }
        else if (Mission_no == 4)
        {
            opponent.GetComponent<RCC_CarControllerV3>().enabled = false;
            opponent.GetComponent<RCC_AICarController>().enabled = false;
        }
        else if(Mission_no == 5)
        {

            RaceCars[0].GetComponent<RCC_CarControllerV3>().enabled = false;
            RaceCars[0].GetComponent<RCC_AICarController>().enabled = false;

            RaceCars[1].GetComponent<RCC_CarControllerV3>().enabled = false;
            RaceCars[1].GetComponent<RCC_AICarController>().enabled = false;

            RaceCars[2].GetComponent<RCC_CarControllerV3>().enabled = false;
            RaceCars[2].GetComponent<RCC_AICarController>().enabled = false;

        }
        else if(Mission_no == 6 || Mission_no == 10 || Mission_no == 20)
        {
            // Null checks guard against referenced objects that are no longer there when this
            // component is disabled.
            if (RoadLights != null)
            {
                RoadLights.SetActive(true);
            }
            if(Bar != null) 
            { 
            if(Bar.activeSelf)
            {
                Bar.SetActive(false);
            }
            }
        }
        else if(Mission_no == 14)
        {
            opponent.GetComponent<RCC_CarControllerV3>().enabled = false;
            opponent.GetComponent<RCC_AICarController>().enabled = false;
            if (RoadLights != null)
            {
                RoadLights.SetActive(true);
            }
        }
        if(max_dist_text != null)
        {
            if(max_dist_text.activeSelf)
            {
                max_dist_text.SetActive(false);
            }
        }
        if(ins_Text != null)
        {
           
            if (ins_Text.activeSelf)
            {
                ins_Text.SetActive(false);
            }
        }
        if (distance_text != null)
        {

            if (distance_text.activeSelf)
            {
                distance_text.SetActive(false);
            }
        }
        if(Bar != null)
        {
           if(Bar.activeSelf)
            {
                Bar.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Lower fill means the opponent spent less time close: a fill of 0.25 gives race_Pos 3, 0.45
    /// gives 2, and 0.8 gives 1.
    /// </summary>
    public void Stars_for_M6()
    {
        if(Bar.transform.GetChild(0).GetComponent<Image>().fillAmount < 0.3f)
        {
            race_Pos = 3;
        }
        else if(Bar.transform.GetChild(0).GetComponent<Image>().fillAmount < 0.6f)
        {
            race_Pos = 2;
        }
        else
        {
            race_Pos = 1;
        }
    }
    /// <summary>
    /// In missions 10 and 13 this is called only once fillAmount equals 1, so the first branch is
    /// taken and race_Pos becomes 3.
    /// </summary>
    public void Stars_for_M10()
    {
        if (Bar.transform.GetChild(0).GetComponent<Image>().fillAmount == 1)
        {
            race_Pos = 3;
        }
        else if (Bar.transform.GetChild(0).GetComponent<Image>().fillAmount > 0.7f )
        {
            race_Pos = 2;
        }
        else 
        {
            race_Pos = 1;
        }

    }
    /// <summary>
    /// Escape rule: going more than 100 units ahead wins, while staying within 10 units fills Bar
    /// toward a loss.
    /// </summary>
    void Behave_for_M6()
    {
        if (distance > 100)
        {
            opponent.SetActive(false);
            Stars_for_M6();
            Bar.SetActive(false);
            // This return comes before start_calculate is cleared, so while mission_continue is
            // false this branch runs again on every frame that distance stays above 100.
            if (!canvas_handler.mission_continue)
            {
                return;
            }
           
                if (!ins_Text.activeSelf)
                {
                    ins_Text.SetActive(true);
                }
                ins_Text.transform.GetChild(0).GetComponent<TextFxUGUI>().SetText("Now go to safe place ");
                ins_Text.transform.GetChild(0).GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0, 0);
            EndPoint.SetActive(true);
            Canvas_Handler.activeArrow();

            start_calculate = false;

        }
        else if(distance < 10)
        {
           // The increment is applied once per frame with no deltaTime, so filling takes 250
           // frames and depends on frame rate. Image clamps fillAmount at 1, which lets the exact
           // equality test below succeed.
           Bar.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.004f;
            if (Bar.transform.GetChild(0).GetComponent<Image>().fillAmount == 1)
            {
                Canvas_Handler.Mission_Failed_Fn();
                Canvas_Handler.Mission_Failed_sound();
                start_calculate = false;
            }
        }
    }
    /// <summary>
    /// Like Behave_for_M6, but with a 200-unit escape distance and a 20-unit danger distance. On
    /// escape the opponent is left in the scene with its controllers disabled instead of being
    /// hidden.
    /// </summary>
    void Behave_for_M20()
    {
        if (distance > 200)
        {

            // Mission 20 reuses the mission 6 thresholds to turn the Bar fill into race_Pos.
            Stars_for_M6();
            if (!canvas_handler.mission_continue)
            {
                return;
            }
            
                if (!ins_Text.activeSelf)
                {
                    ins_Text.SetActive(true);
                }
                ins_Text.transform.GetChild(0).GetComponent<TextFxUGUI>().SetText("Now go to safe place ");
                ins_Text.transform.GetChild(0).GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0, 0);
                if(Mission_no  == 20)
                {
                    EndPoint.SetActive(true);
                }
                Canvas_Handler.activeArrow();
            opponent.GetComponent<RCC_CarControllerV3>().enabled = false;
            opponent.GetComponent<RCC_AICarController>().enabled = false;
            start_calculate = false;

        }
        else if (distance < 20)
        {
            // At 0.002 per frame the bar fills after 500 frames spent within 20 units.
            Bar.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.002f;
            if (Bar.transform.GetChild(0).GetComponent<Image>().fillAmount == 1)
            {
                Canvas_Handler.Mission_Failed_Fn();
                Canvas_Handler.Mission_Failed_sound();
                opponent.SetActive(false);
                start_calculate = false;
            }
        }
    }
    /// <summary>
    /// Pursuit rule: letting the gap grow past 150 fails the mission, while staying within 20 units
    /// for 500 frames completes it.
    /// </summary>
    void Behave_for_M10()
    {
        if (distance > 150)
        {
            opponent.SetActive(false);
            Canvas_Handler.Mission_Failed_Fn();
            Canvas_Handler.Mission_Failed_sound();
            start_calculate = false;
        }
        else if (distance < 20)
        {
            Bar.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.002f;
            if (Bar.transform.GetChild(0).GetComponent<Image>().fillAmount == 1)
            {
                Stars_for_M10();
                Bar.SetActive(false);
                Canvas_Handler.Mission_Completed_Fn(race_Pos);
                Canvas_Handler.Mission_complete_sound();
                opponent.SetActive(false);
                start_calculate = false;
            }
        }
    }
    /// <summary>
    /// Same pursuit rule as Behave_for_M10, but with a wider 34-unit closeness radius and a slower
    /// 0.001 step, so completion takes 1000 frames.
    /// </summary>
    void Behave_for_M13()
    {
        if (distance > 150)
        {
            opponent.SetActive(false);
            Canvas_Handler.Mission_Failed_Fn();
            Canvas_Handler.Mission_Failed_sound();
            start_calculate = false;
        }
        else if (distance < 34)
        {
            Bar.transform.GetChild(0).GetComponent<Image>().fillAmount += 0.001f;
            if (Bar.transform.GetChild(0).GetComponent<Image>().fillAmount == 1)
            {
                Stars_for_M10();
                Bar.SetActive(false);
                Canvas_Handler.Mission_Completed_Fn(race_Pos);
                Canvas_Handler.Mission_complete_sound();
                opponent.SetActive(false);
                start_calculate = false;
            }
        }
    }

}
