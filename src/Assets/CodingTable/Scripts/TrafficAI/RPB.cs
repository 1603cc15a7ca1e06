/*
 * Sets the static levelcomp1 to 1 when a vehicle-tagged collider enters.
 */
using UnityEngine;

public class RPB : MonoBehaviour {
    public static int levelcomp1;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "vehicle")
        {
            levelcomp1 = 1;
        }
    }
}
