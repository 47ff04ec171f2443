using UnityEngine;

public class Cloud : MonoBehaviour {

	int direction;
	float speed = 2;
	
	// Use this for initialization
	void Start () {
		speed = Random.Range (1f, 4f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += new Vector3 (direction * speed * Time.deltaTime, 0, 0);
	}

	public void SetDirection(int direction) {

		// The sign is flipped so a cloud spawned on one side drifts back across the factory.
		this.direction = direction * -1;
	}
}
