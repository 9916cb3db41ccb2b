/*
 * Marks slot noktaSayisi in GameController.hepsineGirdi as 1 while a "Parking"-tagged collider
 * stays inside this trigger, and back to 0 when it leaves.
 */
using UnityEngine;

public class Parking : MonoBehaviour
{
    public int noktaSayisi;

    void OnTriggerStay(Collider other) {
        if(other.tag == "Parking")
        {
            GameController.hepsineGirdi[noktaSayisi] = 1;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.tag == "Parking")
        {
            GameController.hepsineGirdi[noktaSayisi] = 0;
        }
    }
}
