/*
 * Moves the object up and down between lowerLimit and upperLimit at speed units per second. An
 * overshoot is clamped onto the limit, and landing exactly on a limit flips mag so the next step
 * goes the other way.
 */
using UnityEngine;

public class floatScript : MonoBehaviour {
    public float lowerLimit;
    public float upperLimit;
    public float speed;

    private int mag = 1;

	// Update is called once per frame
	void Update () {
	    if(transform.position.y > upperLimit)
        {
            transform.position = new Vector3(transform.position.x,upperLimit,transform.position.z);
        }
        if(transform.position.y < lowerLimit)
        {
            transform.position = new Vector3(transform.position.x, lowerLimit, transform.position.z);
        }
        // The exact-equality checks work because the clamps above put y exactly on a limit after
        // any overshoot.
        if(transform.position.y == lowerLimit){
            mag*= -1;
        }
        if(transform.position.y == upperLimit){
            mag*= -1;
        }
        transform.position += new Vector3(0, Time.deltaTime * mag * speed,0);
	}
}
