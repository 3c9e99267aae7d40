/*
 * Destroys this object as soon as its trigger touches an object tagged ColorCubes.
 */
using UnityEngine;

public class autoDestroy : MonoBehaviour {

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "ColorCubes") {
			Destroy (gameObject);
		}

	}
}
