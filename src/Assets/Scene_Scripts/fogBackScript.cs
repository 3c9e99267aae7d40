/*
 * Keeps this object trailing the player. Each frame it translates along its forward by -0.1 times
 * the player's runningSpeed, a step not scaled by deltaTime. It also shifts one unit along x while
 * the player is beyond ±500 on x. With a positive distance, movement stops once the z gap to the
 * player drops under distance and resumes once the gap exceeds it.
 */
using UnityEngine;

public class fogBackScript : MonoBehaviour {
    Transform player;
    private bool canMove = true;
    public float distance = 25f;

	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
        if(canMove)
        {
            transform.Translate(transform.forward * -0.1f * player.GetComponent<playerMove>().runningSpeed);
        }

        if(player.position.x>500f)
        {
            transform.Translate(Vector3.right);
        }
        if(player.position.x < -500f)
        {
            transform.Translate(Vector3.right*-1);
        }

        if(distance > 0)
        {
            if(player.position.z - transform.position.z < distance)
            {
                canMove = false;
            }
            if(player.position.z - transform.position.z > distance)
            {
                canMove = true;
            }
        }else if(distance < 0)
        {
            if(transform.position.z - player.position.z < -distance)
            {
                canMove = true;
            }
            if (transform.position.z - player.position.z > -distance)
            {
                canMove = false;
            }
        }
	}
}
