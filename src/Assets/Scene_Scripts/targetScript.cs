/*
 * A point that trails the player, easing its yaw toward the player's at a rate of 3 times
 * deltaTime. It unparents itself on entering a ColorCubes trigger whose yaw differs from the
 * player's. When the player leaves its trigger, it re-parents to the player and moves zOffset
 * along local z.
 */
using UnityEngine;

public class targetScript : MonoBehaviour {
    Transform Player;
    public int zOffset = 5;
	// Use this for initialization
	void Awake () {
        Player = GameObject.FindGameObjectWithTag("Player").transform;
    }
	
	// Update is called once per frame
	void Update () {
	    if(transform.eulerAngles.y != Player.eulerAngles.y)
        {
            transform.eulerAngles = new Vector3(0, Mathf.LerpAngle(transform.eulerAngles.y, Player.eulerAngles.y, Time.deltaTime * 3), 0);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ColorCubes")
        {
            if(Player.eulerAngles.y != other.transform.eulerAngles.y)
            {
                transform.parent = null;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            transform.parent = other.transform;
            transform.localPosition += new Vector3(0, 0, zOffset);
        }
    }
}
