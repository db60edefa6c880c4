using UnityEngine;

public class BackgroundBird : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Two world units per second to the right, whatever the frame rate.
		transform.Translate (Vector3.right * Time.deltaTime * 2f, Space.World);
	}
}
