/*
 * After a one-second delay, spawns a random cloud prefab every 1.2 seconds while the tagged cloud
 * count allows. Each cloud appears on a random side, ten units out and up to seven units higher.
 */
using UnityEngine;

public class CloudFactory : MonoBehaviour {

	public GameObject[] clouds;
	int currentNumberOfClouds;
	int maxNumberOfClouds = 10;
	int direction = 1;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("GenerateCloud", 1, 1.2f);
	}
	
	void Update () {
		currentNumberOfClouds = GameObject.FindGameObjectsWithTag("Cloud").Length;
	}

	void GenerateCloud() {
		if (FreePositionExist()) {

			int randomValue = Random.Range (0, clouds.Length);
			if (Random.value > 0.5) {
				direction = 1;
			} else {
				direction = -1;
			}

			float randomHeight = Random.Range(0f, 7f);

			GameObject cloud = Instantiate (clouds [randomValue], new Vector3 (transform.position.x + 10 * direction, transform.position.y + randomHeight, transform.position.z), Quaternion.identity) as GameObject;
			// SetDirection negates the side, so a cloud spawned on the right drifts left across
			// the factory.
			cloud.GetComponent<Cloud> ().SetDirection (direction);
			cloud.transform.parent = transform;
		}
	}
	
	bool FreePositionExist() {
		// The check uses <=, so at ten clouds one more still spawns.
		if (currentNumberOfClouds <= maxNumberOfClouds) {
			return true;
		}
		return false;
	}
}
