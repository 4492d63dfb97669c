/*
 * Spins the helicopter's main and tail rotors a fixed angle every frame, so their speed depends on
 * frame rate.
 */
using UnityEngine;

public class Heli_rotate : MonoBehaviour
{
    public GameObject main_rotor;
    public GameObject back_rotor;
    void Start()
    {

    }

    void Update()
    {
        if (this.gameObject.activeSelf)
        {
            main_rotor.transform.Rotate(0, 30, 0);
            back_rotor.transform.Rotate(15, 0, 0);
        }
    }

}
