/*
 * Checkpoint that, when a collider tagged Parking enters it, raises GameController.hedefScore and
 * destroys itself.
 */
using UnityEngine;

public class Hedef : MonoBehaviour {


				void OnTriggerEnter(Collider other)
				{
					
								if(other.tag == "Parking")
								{
												GameController.hedefScore = GameController.hedefScore + 1;
												Destroy(this.gameObject);

								}
				}
}
