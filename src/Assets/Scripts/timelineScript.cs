using UnityEngine;

public class timelineScript : MonoBehaviour {

	public float timer = 3f;
	float tempTimer;
	public bool increasing;
	float initialLength;

	void Awake () {
		tempTimer = timer;
		initialLength = this.transform.localScale.x;
	}

	void Update () {
		tempTimer -= Time.deltaTime;

		if (tempTimer <= 0f) {
			tempTimer = 0f;
		}
		if(!increasing){
			this.transform.localScale = new Vector3(tempTimer / timer * initialLength, this.transform.localScale.y, this.transform.localScale.z);
		}else{
			this.transform.localScale = new Vector3(initialLength - tempTimer / timer * initialLength, this.transform.localScale.y, this.transform.localScale.z);
		}

	}
}
