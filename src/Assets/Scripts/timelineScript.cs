/*
 * Shrinks the object's x scale from its starting width to zero over timer seconds, or grows it
 * from zero to that width when increasing is set.
 */
using UnityEngine;

public class timelineScript : MonoBehaviour {

	public float timer = 3f;
	float timeLeft;
	public bool increasing;
	float initialLength;

	void Awake () {
		timeLeft = timer;
		initialLength = this.transform.localScale.x;
	}

	void Update () {
		timeLeft -= Time.deltaTime;

		if (timeLeft <= 0f) {
			timeLeft = 0f;
		}
		if(!increasing){
			// With timer 3 and 1.5 seconds passed, timeLeft is 1.5, so the width is half of
			// initialLength.
			this.transform.localScale = new Vector3(timeLeft / timer * initialLength, this.transform.localScale.y, this.transform.localScale.z);
		}else{
			this.transform.localScale = new Vector3(initialLength - timeLeft / timer * initialLength, this.transform.localScale.y, this.transform.localScale.z);
		}

	}
}
