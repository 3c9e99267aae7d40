/*
 * Scatters scenery beside a moving spawner. Once it is over 12 units from the player and has moved
 * more than minDistanceBetweenMountains since its last spawn, it places a prefab 14–16 units to
 * its right or left. Touching a ColorCubes trigger turns it to that cube's yaw.
 */
using UnityEngine;

public class pillarSpawner : MonoBehaviour {
    public GameObject single;
    public GameObject mountains;
    Vector3 spawnPos;
    Transform player;
    Vector3 curPos;
    public float minDistanceBetweenMountains = 12f;
	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        curPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        int mag = 1;
        int rand = Random.Range(0, 2);
        if (rand == 0)
        {
            mag = 1;
        }else
        {
            mag = -1;
        }
        // x and z come from two separate Random.Range(14, 17) draws, each 14, 15 or 16, so the
        // point can mix two offsets; y is fixed at -1.8.
        spawnPos = new Vector3(transform.TransformPoint(Vector3.right * Random.Range(14, 17) * mag).x, -1.8f, transform.TransformPoint(Vector3.right * Random.Range(14, 17) * mag).z);
        if (Vector3.Distance(transform.position, player.position) > 12f && Vector3.Distance(transform.position, curPos) > minDistanceBetweenMountains)
        {
            
            spawn();
        }
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "ColorCubes")
        {
            transform.eulerAngles = new Vector3(0, col.transform.eulerAngles.y, 0);
        }
    }

    void spawn()
    {
        int randomPick = Random.Range(0,4);
        int angle = 0;
        if(randomPick == 0)
        {
            angle = 0;
        }
        if (randomPick == 1)
        {
            angle = 90;
        }
        if (randomPick == 2)
        {
            angle = 180;
        }
        if (randomPick == 3)
        {
            angle = 270;
        }
        // Picks 0 and 1 give mountains at 0° or 90°, and picks 2 and 3 give single at 180° or
        // 270°.
        if (randomPick < 2)
        {
            Instantiate(mountains, spawnPos, Quaternion.AngleAxis(angle, Vector3.up));
        }
        else
        {
            Instantiate(single, spawnPos, Quaternion.AngleAxis(angle, Vector3.up));
        }
        curPos = transform.position;
    }
}
