/*
 * A hazard trigger: when the player enters and playerDie is set, it stores that player and calls
 * showWarning on its playerMove. survived later restores movement and the camera's touch controls
 * for the stored player.
 */
using UnityEngine;

public class killScript : MonoBehaviour {
    GameObject player;
    public bool playerDie = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && playerDie)
        {
            player = other.gameObject;
            player.GetComponent<playerMove>().showWarning();
        }
    }

    public void survived()
    {
        player.GetComponent<playerMove>().canMove = true;
        Camera.main.GetComponent<touchControls>().enabled = true;
    }
}
