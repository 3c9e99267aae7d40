/*
 * Turns touch swipes into one-unit sideways steps of the tagged obstacle and toggles pause. Update
 * looks up the obstacle each frame; at touch start, FixedUpdate holds it in tempTransform if it is
 * being rendered. The first movement of that touch then shifts it once, plays a sound and adjusts
 * its delta field. Ending the touch clears the held obstacle, so each touch gives at most one
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class touchControls : MonoBehaviour {
	Touch initialTouch = new Touch();
	bool hasSwiped =false;
	Vector3 targetPosition;
	public Transform tempTransform;
	bool canMove =  true;
	
	Transform player;
	
	AudioSource thisSource;

    bool isPaused;
    public Button pause_Play;
    public GameObject obstacleNear;
    public Sprite playSprite;
    public Sprite pauseSprite;

	float deltaX;

	public RawImage pauseEffect;

	public bool playingFirst;
	public GameObject Arrow;
	
	void Awake () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		
		thisSource = GetComponent<AudioSource>();
		
		pauseEffect.gameObject.SetActive(false);

	    playingFirst = false;
	}

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            PauseGame();
        }
        // Takes one object with the Obstacle tag, or null if there is none.
        obstacleNear = GameObject.FindGameObjectWithTag("Obstacle");
    }
	
	void FixedUpdate () {
		foreach(Touch touch in Input.touches){
			
			if (touch.phase == TouchPhase.Began){
			    hasSwiped = false;
            	this.initialTouch = touch;

                if (obstacleNear.GetComponent<Renderer>().isVisible) {
                    canMove = true;
                    tempTransform = obstacleNear.transform;
                }

            }else if(touch.phase == TouchPhase.Moved && !hasSwiped){
				// Start x minus current x, so this is positive when the finger has moved toward
				// smaller screen x.
				deltaX = this.initialTouch.position.x - touch.position.x;
				if(deltaX > 0){
					//RIGHT
					if(tempTransform!=null){
						targetPosition = tempTransform.TransformPoint(Vector3.right*1);
						if(canMove){
							tempTransform.position = targetPosition;
							thisSource.Play();
							
							// The sign of the change to delta depends on the player's yaw: near 0
							// or 270 degrees it adds one, and near 90 it subtracts one. Other
							// angles, such as 180, leave delta unchanged.
							if(player.eulerAngles.y >= 0 && player.eulerAngles.y < 1)
								tempTransform.GetComponent<obstacleScript>().delta+=1;
							if(player.eulerAngles.y > 89 && player.eulerAngles.y < 91)
								tempTransform.GetComponent<obstacleScript>().delta-=1;
							if(player.eulerAngles.y > 269 && player.eulerAngles.y < 271)
								tempTransform.GetComponent<obstacleScript>().delta+=1;
							
						}
					}
				}else if(deltaX < 0){
					//LEFT
					if(tempTransform!=null){
						// On the first swipe of this kind while playingFirst is set, the player is
						// allowed to move, the arrow is hidden and the PLAYINGFIRST preference is
						// saved.
						if (playingFirst) {
						    player.GetComponent<playerMove>().canMove = true;
                            Arrow.SetActive(false);

                            playingFirst = false;
                            PlayerPrefs.SetInt("PLAYINGFIRST", 1);
						}
						targetPosition = tempTransform.TransformPoint(Vector3.right*-1);
						if(canMove){
							tempTransform.position = targetPosition;
							
							if(player.eulerAngles.y >= 0 && player.eulerAngles.y < 1)
								tempTransform.GetComponent<obstacleScript>().delta-=1;
							if(player.eulerAngles.y > 89 && player.eulerAngles.y < 91)
								tempTransform.GetComponent<obstacleScript>().delta+=1;
							if(player.eulerAngles.y > 269 && player.eulerAngles.y < 271)
								tempTransform.GetComponent<obstacleScript>().delta-=1;
							thisSource.Play();
						}
					}
				}
				
				// Set even when nothing moved, so later movement in the same touch does nothing.
				hasSwiped = true;
				
			}else if(touch.phase == TouchPhase.Ended){
				
				// Held false until a new touch begins on a visible obstacle.
				canMove = false;
				
				initialTouch = new Touch();
				hasSwiped = true;
				tempTransform = null;
			}
		}
	}

    public void PauseGame() {
        isPaused = !isPaused;
        if (isPaused) {
            pause_Play.GetComponent<Image>().sprite = playSprite;
			// A time scale of 0 also stops FixedUpdate, so swipes are ignored while paused.
			Time.timeScale = 0;
            pauseEffect.gameObject.SetActive(true);
            Camera.main.GetComponent<mainMenu>().thisSource[2].Pause();
        } else {
            pause_Play.GetComponent<Image>().sprite = pauseSprite;
            Time.timeScale = 1;
            pauseEffect.gameObject.SetActive(false);
            Camera.main.GetComponent<mainMenu>().thisSource[2].Play();
        }


    }
}
