/*
 * Runs a ten-step checkpoint course and its on-screen counter. OnEnable resets the shared crossed
 * count, the local index and the counter text, then shows either only the first checkpoint
 * (sequential missions) or all ten. Active_next advances the sequential chain and retargets the
 * canvas arrow. Counter shows the shared crossed count and, in one mission, prompts for the
 * destination after ten crossings. OnDisable hides the counter and instruction UI.
 */
using TextFx;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Handle_checkPoint : MonoBehaviour
{

    /// <summary>
    /// Expected to hold at least ten entries, since indices 0 through 9 are addressed directly.
    /// </summary>
    public GameObject[] CheckPoints;
    /// <summary>
    /// Index of the checkpoint currently shown in sequential mode, from 0 to 9.
    /// </summary>
    private int checkPoint_no;
    /// <summary>
    /// Assigned in Start; Active_next and Counter both call into it.
    /// </summary>
    private canvas_handler Canvas_Handler;

    public GameObject CP_counter;
    public GameObject ins_text;
    private void OnEnable()
    {
        // The mission 2 check uses this object's own name, but the mission 15 check uses the
        // root's name.
        if (transform.name == "mission 2 environment" || transform.root.name == "mission 15 environment")
        {
            CheckPoints[0].SetActive(true);
            CheckPoints[1].SetActive(false);
            CheckPoints[2].SetActive(false);
            CheckPoints[3].SetActive(false);
            CheckPoints[4].SetActive(false);
            CheckPoints[5].SetActive(false);
            CheckPoints[6].SetActive(false);
            CheckPoints[7].SetActive(false);
            CheckPoints[8].SetActive(false);
            CheckPoints[9].SetActive(false);
        }
        else
        {
            CheckPoints[0].SetActive(true);
            CheckPoints[1].SetActive(true);
            CheckPoints[2].SetActive(true);
            CheckPoints[3].SetActive(true);
            CheckPoints[4].SetActive(true);
            CheckPoints[5].SetActive(true);
            CheckPoints[6].SetActive(true);
            CheckPoints[7].SetActive(true);
            CheckPoints[8].SetActive(true);
            CheckPoints[9].SetActive(true);
        }

        // Resets the shared static count that Counter displays.
        checkPoint_course.checkPointCrossed = 0;
        checkPoint_no = 0;
        CP_counter.SetActive(true);
        CP_counter.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "00";
        CP_counter.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "CheckPoint: ";
        
    }

    void Start()
    {
        Canvas_Handler = FindObjectOfType<canvas_handler>();
    }

    public void Active_next()
    {
        CheckPoints[checkPoint_no].SetActive(false);
        // At index 9 the last checkpoint is only hidden, so the index never passes the array's
        // tenth slot.
        if (checkPoint_no < 9)
        {
            checkPoint_no++;
            CheckPoints[checkPoint_no].SetActive(true);
            Canvas_Handler.Find_Arrow_target();
        }

    }

    private void OnDisable()
    {
        
        // Both objects are null-checked because they may already be destroyed during scene
        // teardown.
        if (ins_text != null)
        {
            if (ins_text.activeSelf )
            {
                ins_text.SetActive(false);
            }
        }
        if (CP_counter != null)
        {
            if (CP_counter.activeSelf)
            {
                CP_counter.SetActive(false);
            }
        }
    }

    public void Counter()
    {
        CP_counter.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = checkPoint_course.checkPointCrossed.ToString();
        // Here 10 means all ten checkpoints have been crossed.
        if (transform.name == "mission 9 environment" && checkPoint_course.checkPointCrossed == 10)
        {
            ins_text.SetActive(true);
            ins_text.transform.GetChild(0).GetComponent<TextFxUGUI>().SetText("Now reach the destination. ");
            ins_text.transform.GetChild(0).GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(1f, 0);
            Canvas_Handler.activeArrow();           
        }
    } 
 
}
