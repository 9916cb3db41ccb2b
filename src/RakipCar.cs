/*
 * On Start, paints the car in one of the first six colours of colors, chosen at random.
 */
using UnityEngine;

public class RakipCar : MonoBehaviour
{
    public MeshRenderer materials;

    public Color[] colors;

    void Start(){
        materials.material.color = colors[UnityEngine.Random.Range(0,6)];
    }
}
