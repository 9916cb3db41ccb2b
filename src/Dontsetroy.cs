/*
 * Keeps the first instance alive across scene loads and destroys any later duplicate object.
 */
using UnityEngine;

public class Dontsetroy : MonoBehaviour {

	public static Dontsetroy control;
	public void Awake () 
	{
		if (control == null) 
		{
			DontDestroyOnLoad (gameObject);
			control = this;
		} else if (control != this) 
		{
			Destroy (gameObject);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
}
