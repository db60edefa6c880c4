using UnityEngine;

public class WinScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the Game Jolt login only while no user is verified.
		if (!GameJoltAPIManager.userVerified) {
			GJAPIHelper.Users.ShowLogin ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
