using UnityEngine;

public class LogStackScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once a stack drifts left past x -4.2 it is removed and counted.
		if (gameObject.transform.position.x < -4.2f || gameObject.transform.position.x < -5) {
			Destroy(gameObject);
			BillControllerScript.logCount ++;
		}

	
	}
}
