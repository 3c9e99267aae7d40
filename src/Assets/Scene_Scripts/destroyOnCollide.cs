/*
 * Any object whose tag equals goTag and enters this trigger is destroyed dTime seconds later.
 */
using UnityEngine;

public class destroyOnCollide : MonoBehaviour {
    public float dTime = 6f;
    public string goTag = "";

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == goTag)
        {
            Destroy(other.gameObject, dTime);
        }
    }
}
