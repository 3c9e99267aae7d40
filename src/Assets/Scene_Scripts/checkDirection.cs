/*
 * When this object's trigger touches a "ColorCubes" collider, its parent is turned to match that
 * cube's rotation.
 */
using UnityEngine;

public class checkDirection : MonoBehaviour {
    Transform player;
    public float turnSpeed = 2;
    // Use this for initialization
    void Start () {
        player = transform.parent;
	}
	
	void OnTriggerEnter (Collider col) {
	    if(col.tag == "ColorCubes")
        {
            player.eulerAngles = col.transform.eulerAngles;
        }
	}
}
