/*
 * An obstacle counts as cleared once isAtRightPos is set or delta is zero; playerMove.survived
 * sets delta to zero on visible obstacles. A cleared obstacle is retagged ColorCubes, its
 * killSwitch is destroyed, and the player's score rises once, guarded by oneTime.
 */
using UnityEngine;

public class obstacleScript : MonoBehaviour {
    public bool isAtRightPos;
    playerMove playerM;
    public GameObject killSwitch;
    bool oneTime;
    public int delta = 1;

    // Use this for initialization
    void Start () {
        playerM = GameObject.FindGameObjectWithTag("Player").GetComponent<playerMove>();
	}
	
	// Update is called once per frame
	void Update () {
	    if(delta == 0)
        {
            isAtRightPos = true;
        }
        if (isAtRightPos == true)
        {
            gameObject.tag = "ColorCubes";
            Destroy(killSwitch.gameObject);
            if(!oneTime)
            {
                playerM.score++;
                oneTime = true;
            }
        }
	}
}
