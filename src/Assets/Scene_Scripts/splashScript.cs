/*
 * Shows a splash whose text breaks apart before scene 1 loads. Update starts a breakEffect
 * coroutine each frame. Each coroutine waits timeToLoad seconds, frees the text's rigidbodies,
 * pushes each child forward with a force of 200 and detaches them, then loads scene 1 three
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class splashScript : MonoBehaviour {
    public GameObject theText;
    public int timeToLoad;
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        StartCoroutine(breakEffect());
    }

    IEnumerator breakEffect()
    {
        yield return new WaitForSeconds(timeToLoad);
        theText.GetComponent<Rigidbody>().isKinematic = false;
        theText.GetComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < theText.transform.childCount; i++)
        {
            theText.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
            theText.transform.GetChild(i).GetComponent<Rigidbody>().AddForce(Vector3.forward * 200f);
        }
        theText.transform.DetachChildren();
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(1);

    }
}
