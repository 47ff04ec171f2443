/*
 * Destroys any game object whose collider enters this object's 2D trigger.
 */
using UnityEngine;

public class Shredder : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}


    void OnTriggerEnter2D(Collider2D collider) {
        Destroy(collider.gameObject);
    }
}
