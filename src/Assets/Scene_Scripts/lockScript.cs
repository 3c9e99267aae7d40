/*
 * Tracks whether a character model is locked, clearing isLocked at start if the PlayerPrefs key
 * nameOfPrefab holds a positive value. unlock spends cost gems from GEMCOUNT, saves the flag and
 * refreshes the player's temp copy of the gem count. If gems fall short, it shows a message
 * through mainMenu instead.
 */
using UnityEngine;

public class lockScript : MonoBehaviour {
    public bool isLocked;
    public string nameOfPrefab;
    public int cost;
    GameObject player;
	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        if (PlayerPrefs.GetInt(nameOfPrefab) > 0)
        {
            isLocked = false;
        }
    }
	
	public void unlock()
    {
        int gemCount = PlayerPrefs.GetInt("GEMCOUNT");
        if(gemCount >= cost)
        {
            gemCount -= cost;
            PlayerPrefs.SetInt(nameOfPrefab, 1);
            isLocked = false;
            PlayerPrefs.SetInt("GEMCOUNT", gemCount);
            player.GetComponent<playerMove>().temp = PlayerPrefs.GetInt("GEMCOUNT");
        } else if (gemCount < cost)
        {
            Camera.main.GetComponent<mainMenu>().showOK("Not Enough Gems");
        }
    }
}
