/*
 * Lays a winding path by placing one cube a unit ahead each frame the player is within
 * spawnDistanceDiff, then moving this spawner forward. A string state switches between Straight,
 * Left and Right legs of random length. Inside score-dependent windows before a leg ends, cubes
 * are shifted one unit sideways and become black obstacles paired with a kill switch. When the
 * PLAYINGFIRST preference is 0, it also places one forced obstacle, then stops the player past z =
 * 7 and shows a sliding arrow.
 */
using UnityEngine;

public class PathCubesSpawner : MonoBehaviour
{
	public GameObject cube, killSwitch, gems;
	private Transform player, spawnDirection;
	/// <summary>
	/// lastTurnPos is the spawner's position at the last turn. Leg progress is measured from it
	/// along z on straight legs and along x on sideways legs.
	/// </summary>
	private Vector3 spawnPos, lastTurnPos;

	public GameObject Arrow;

	// to kill player sometimes
	private bool playerCanDie;

	/// <summary>
	/// Length of the current leg. Each turn replaces it with a random whole number from 24 to 40.
	/// </summary>
	public float minTurnDistance = 10f;
	public int spawnDistanceDiff = 10;

	/// <summary>
	/// Running counter used as each cube's name, starting at 1.
	/// </summary>
	private int nameOfCube = 1;
	/// <summary>
	/// xCor and zCor hold the sideways shift for the next cube: -1, 0 or 1. A nonzero value makes
	/// spawn build an obstacle.
	/// </summary>
	private int xCor, zCor;

	public string state = "Straight";

	/// <summary>
	/// Keeps spawnFirstSwiper to a single call while the first-play flag is still 0.
	/// </summary>
	private bool spawnedOnce;

	private GameObject lastCube;

	private string playingFirstKey = "PLAYINGFIRST";

	void Awake ()
	{
		lastTurnPos = transform.position;
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		spawnDirection = transform;
		spawnedOnce = false;
	}

	void Update ()
	{

		// Slides the arrow left at 10 units per second and wraps it back to x = 5.12 once it
		// passes x = -2.9.
		if (Arrow.activeInHierarchy) {
			if (Arrow.transform.position.x < -2.9) {
				Arrow.transform.position = new Vector3 (5.12f, 1.27f, 15);
			}
			Arrow.transform.position -= new Vector3 (Time.deltaTime * 10, 0f, 0);

		}

		// Read every frame so that each kill switch spawned gets the player's current canDie
		// value.
		playerCanDie = player.GetComponent<playerMove> ().canDie;

		Debug.DrawRay (spawnDirection.position, spawnDirection.forward * 20, Color.yellow);

		// On first play, the flag is saved as 1 once the player passes z = 7, so this block no
		// longer runs after that.
		if (PlayerPrefs.GetInt (playingFirstKey) == 0) {
			if (player.position.z > 7) {
				player.GetComponent<playerMove> ().canMove = false;
				Arrow.gameObject.SetActive (true);
				PlayerPrefs.SetInt (playingFirstKey, 1);
			}
			if (!spawnedOnce) {
				spawnFirstSwiper ();
			}
		}

		if (state == "Straight") {
			if (ConditionStraight ()) {
				spawnObstacle ();
			} else {
				// Outside every window the shift resets to 0, so later cubes return to the path
				// line.
				xCor = 0;
			}

			// Once a leg passes its length, one frame in four turns left and one in four turns
			// right. Otherwise the check repeats next frame. Left is taken only while x <= 8 and
			// right only while x >= -8, so the path turns back instead of drifting further out.
			if ((transform.position.z - lastTurnPos.z > minTurnDistance)) {
				int ifTurn = Random.Range (0, 4);
				if (ifTurn == 0) {
					if (transform.position.x <= 8) {
						turnLeft ();
						lastTurnPos = transform.position;

					} else {
						turnRight ();
						lastTurnPos = transform.position;
					}
				} else if (ifTurn == 1) {
					if (transform.position.x >= -8) {
						turnRight ();
						lastTurnPos = transform.position;
					} else {
						turnLeft ();
						lastTurnPos = transform.position;

					}
				}
			}
		} else if (state == "Left") {
			if (ConditionLeft ()) {
				spawnObstacle ();
			} else {
				zCor = 0;
			}

			// Left legs face yaw 90 and advance in +x. Right legs face yaw -90 and advance in -x,
			// which is why the test below is negated.
			if ((transform.position.x - lastTurnPos.x > minTurnDistance)) {
				turnStraight ();
				lastTurnPos = transform.position;
			}
		} else if (state == "Right") {
			if (ConditionRight ()) {
				spawnObstacle ();
			} else {
				zCor = 0;
			}

			if ((transform.position.x - lastTurnPos.x < -minTurnDistance)) {
				turnStraight ();
				lastTurnPos = transform.position;
			}
		}


		// At most one cube per frame. Each spawn moves the spawner a unit forward, so it keeps
		// roughly spawnDistanceDiff ahead of the player.
		if (Vector3.Distance (this.transform.position, player.position) < spawnDistanceDiff) {
			spawn ();
		}

	}

	public void spawn ()
	{
		// Integer Range(0, 80) gives a 1 in 80 chance of a gem one unit ahead, at height 1.3.
		int ifSpawnGem = Random.Range (0, 80);
		if (ifSpawnGem == 0) {
			Vector3 gemPos = new Vector3 (transform.TransformPoint (Vector3.forward).x, 1.3f, transform.TransformPoint (Vector3.forward).z);
			Instantiate (gems, gemPos, Quaternion.AngleAxis (-64f, Vector3.right));
		}

		// One unit ahead along the current facing, shifted by xCor and zCor along the world axes.
		spawnPos = new Vector3 (transform.TransformPoint (Vector3.forward).x + xCor, transform.TransformPoint (Vector3.forward).y, transform.TransformPoint (Vector3.forward).z + zCor);

		GameObject instantiatedObj = Instantiate (cube, spawnPos, spawnDirection.rotation) as GameObject;

		instantiatedObj.name = nameOfCube.ToString ();
		nameOfCube++;

		// For an obstacle, the kill switch goes on the unshifted path spot. The obstacle gets that
		// switch and delta = xCor + zCor; for example, xCor 1 and zCor 0 give 1.
		if (xCor != 0 || zCor != 0) {
			Vector3 killSwitchSpawnPos = transform.TransformPoint (Vector3.forward);
			GameObject killSwitchSpawn = Instantiate (killSwitch, killSwitchSpawnPos, spawnDirection.rotation) as GameObject;
			killSwitchSpawn.GetComponent<killScript> ().playerDie = playerCanDie;
			instantiatedObj.tag = "Obstacle";

			instantiatedObj.GetComponent <Renderer> ().material.color = Color.black;

			instantiatedObj.GetComponent <obstacleScript> ().enabled = true;
			instantiatedObj.GetComponent <obstacleScript> ().killSwitch = killSwitchSpawn;
			instantiatedObj.GetComponent <obstacleScript> ().delta = xCor + zCor;

		}
		lastCube = instantiatedObj;
		var forward = transform.TransformDirection (Vector3.forward);
		// Moving one unit after every cube keeps the cubes contiguous and advances the leg
		// progress that the windows measure.
		transform.position += forward * 1.0f;
	}

	void spawnObstacle ()
	{
		if (state == "Straight") {
			// Integer Range(-1, 2) gives -1, 0 or 1. It is re-rolled every frame inside a window,
			// and a cube becomes an obstacle when the roll at spawn time is nonzero.
			xCor = Random.Range (-1, 2);
			zCor = 0;
		} else {
			xCor = 0;
			zCor = Random.Range (-1, 2);
		}

	}

	void spawnFirstSwiper ()
	{
		spawnedOnce = true;

		// Forces a one-unit +x shift so the very first spawned cube is an obstacle.
		xCor = 1;
		zCor = 0;
		spawn ();

		Camera.main.GetComponent <touchControls> ().playingFirst = true;
	}

	void turnLeft ()
	{

		transform.eulerAngles = new Vector3 (0, 90, 0);
		// The last cube placed is rotated to the new heading as well. This assumes spawn has
		// already set lastCube.
		lastCube.transform.rotation = transform.rotation;
		state = "Left";

		// Integer Range(24, 41) draws the next leg length from 24 to 40.
		minTurnDistance = Random.Range (24, 41);


	}

	void turnRight ()
	{

		transform.eulerAngles = new Vector3 (0, -90, 0);
		lastCube.transform.rotation = transform.rotation;
		state = "Right";

		minTurnDistance = Random.Range (24, 41);

	}

	void turnStraight ()
	{



		transform.eulerAngles = new Vector3 (0, 0, 0);
		lastCube.transform.rotation = transform.rotation;
		state = "Straight";
		minTurnDistance = Random.Range (24, 41);
	}

	/// <summary>
	/// True inside three narrow windows counted back from the leg's end. With minTurnDistance 30
	/// and score under 10, progress must be in (14,15], (18,19] or (23,24]. From score 20 the
	/// windows widen to (14,17], (19,21] and (23,25]. A one-unit window covers about one cube.
	/// </summary>
	bool ConditionStraight ()
	{
		if (player.GetComponent<playerMove> ().score < 10) {
			if (((transform.position.z - lastTurnPos.z > minTurnDistance - 16) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 15)) ||
			    ((transform.position.z - lastTurnPos.z > minTurnDistance - 12) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 11)) ||
			    ((transform.position.z - lastTurnPos.z > minTurnDistance - 7) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 6))) {

				return true;
			} else {

				return false;
			}
		} else if (player.GetComponent<playerMove> ().score >= 10 && (player.GetComponent<playerMove> ().score < 20)) {
			if (((transform.position.z - lastTurnPos.z > minTurnDistance - 16) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 15)) ||
			    ((transform.position.z - lastTurnPos.z > minTurnDistance - 11) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 9)) ||
			    ((transform.position.z - lastTurnPos.z > minTurnDistance - 6) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 5))) {
				return true;
			} else {
				return false;
			}
		} else {
			if (((transform.position.z - lastTurnPos.z > minTurnDistance - 16) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 13)) ||
			    ((transform.position.z - lastTurnPos.z > minTurnDistance - 11) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 9)) ||
			    ((transform.position.z - lastTurnPos.z > minTurnDistance - 7) && (transform.position.z - lastTurnPos.z <= minTurnDistance - 5))) {
				return true;

			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// Same scheme on +x progress for left legs. With minTurnDistance 30 and score under 10, the
	/// windows are (14,15], (18,19] and (22,23].
	/// </summary>
	bool ConditionLeft ()
	{
		if (player.GetComponent<playerMove> ().score < 10) {
			if (((transform.position.x - lastTurnPos.x > minTurnDistance - 16) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 15)) ||
			    ((transform.position.x - lastTurnPos.x > minTurnDistance - 12) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 11)) ||
			    ((transform.position.x - lastTurnPos.x > minTurnDistance - 8) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 7))) {

				return true;
			} else {

				return false;
			}
		} else if (player.GetComponent<playerMove> ().score >= 10 && (player.GetComponent<playerMove> ().score < 20)) {
			if (((transform.position.x - lastTurnPos.x > minTurnDistance - 16) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 15)) ||
			    ((transform.position.x - lastTurnPos.x > minTurnDistance - 12) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 10)) ||
			    ((transform.position.x - lastTurnPos.x > minTurnDistance - 6) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 5))) {
				return true;
			} else {
				return false;
			}
		} else {
			if (((transform.position.x - lastTurnPos.x > minTurnDistance - 16) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 14)) ||
			    ((transform.position.x - lastTurnPos.x > minTurnDistance - 12) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 10)) ||
			    ((transform.position.x - lastTurnPos.x > minTurnDistance - 8) && (transform.position.x - lastTurnPos.x <= minTurnDistance - 6))) {
				return true;

			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// Mirrors the scheme on -x progress. With minTurnDistance 30 and score under 10, the drop in x
	/// must be in (13,14], (18,19] or (21,22]. The 10 to 19 score band checks only two windows.
	/// </summary>
	bool ConditionRight ()
	{
		if (player.GetComponent<playerMove> ().score < 10) {
			if (((transform.position.x - lastTurnPos.x < -(minTurnDistance - 17)) && (transform.position.x - lastTurnPos.x >= -(minTurnDistance - 16))) ||
			    ((transform.position.x - lastTurnPos.x < -(minTurnDistance - 12)) && (transform.position.x - lastTurnPos.x >= -(minTurnDistance - 11))) ||
			    ((transform.position.x - lastTurnPos.x < -(minTurnDistance - 9)) && (transform.position.x - lastTurnPos.x >= -(minTurnDistance - 8)))) {
				return true;
			} else {
				return false;
			}
		} else if (player.GetComponent<playerMove> ().score >= 10 && (player.GetComponent<playerMove> ().score < 20)) {
			if (((transform.position.x - lastTurnPos.x < -(minTurnDistance - 17)) && (transform.position.x - lastTurnPos.x >= -(minTurnDistance - 15))) ||
			    ((transform.position.x - lastTurnPos.x < -(minTurnDistance - 10)) && (transform.position.x - lastTurnPos.x >= -(minTurnDistance - 8)))) {
				return true;
			} else {
				return false;
			}
		} else {
			if (((transform.position.x - lastTurnPos.x < -(minTurnDistance - 17)) && (transform.position.x - lastTurnPos.x >= -(minTurnDistance - 15))) ||
			    ((transform.position.x - lastTurnPos.x < -(minTurnDistance - 13)) && (transform.position.x - lastTurnPos.x >= -(minTurnDistance - 12))) ||
			    ((transform.position.x - lastTurnPos.x < -(minTurnDistance - 10)) && (transform.position.x - lastTurnPos.x >= -(minTurnDistance - 8)))) {
				return true;
			} else {
				return false;
			}
		}
	}

}
