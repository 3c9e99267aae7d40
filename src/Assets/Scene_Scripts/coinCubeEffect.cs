/*
 * A collectible that can pulse in size and spin every frame. When the player touches it, it plays
 * the main camera's second AudioSource, adds one to that player's currency and destroys itself.
 */
using UnityEngine;

public class coinCubeEffect : MonoBehaviour {
    public float growFactor = 2;
    public float growSpeed = 10f;
    int mag = 1;
    public float rotationSpeed;
    public bool growEffectOn;
    public bool rotationEffectOn;

    AudioSource[] sources;

    // Use this for initialization
    void Start () {
	    sources = Camera.main.GetComponents<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	    if(growEffectOn)
        {
            growEffect();
        }
        if(rotationEffectOn)
        {
            rotationEffect();
        }
	}

    void growEffect()
    {
        // The x scale bounces between growFactor - 0.2 and growFactor, and inside that band mag
        // keeps its direction. With growFactor 2 it grows until just past 2, then shrinks until
        // just under 1.8.
        if(transform.localScale.x>growFactor)
        {
            mag = -1;
        }else if(transform.localScale.x<growFactor-0.2f)
        {
            mag = 1;
        }
        transform.localScale += mag * new Vector3(0.1f, 0.1f, 0.1f) * growSpeed * Time.deltaTime;
    }

    void rotationEffect()
    {
        transform.eulerAngles += new Vector3(0, 0.1f * rotationSpeed * Time.deltaTime, 0);
    }

    void OnTriggerEnter (Collider other) {
	    if(other.tag == "Player")
        {
            sources[1].Play();
            other.GetComponent<playerMove>().currency++;
            Destroy(gameObject);
        }
	}
}
