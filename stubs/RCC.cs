// Stand-in for the Realistic Car Controller asset (not its code): engine on/off and speed from movement.
// Driving itself is the host's part: the example moves a car only while its engine runs.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
    /// <summary>km/h, from how far the car moved in the last frame.</summary>
    public float speed;
    public bool engineRunning = true;
    Vector3 last;

    void OnEnable() {
        last = transform.position;
    }

    void Update() {
        if (Time.deltaTime > 0) {
            speed = Vector3.Distance(transform.position, last) / Time.deltaTime * 3.6f;
        }
        last = transform.position;
    }

    public void KillEngine() { engineRunning = false; }
    public void StartEngine() { engineRunning = true; }

    /// <summary>Sets the car upright, keeping its heading, and at rest.</summary>
    public void reset_car() {
        transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}

/// <summary>Stand-in for the asset's AI driver; its motion is the host's part.</summary>
public class RCC_AICarController : MonoBehaviour { }

/// <summary>Stand-in for the asset's follow camera.</summary>
public class RCC_Camera : MonoBehaviour { }
