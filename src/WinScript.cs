using UnityEngine;

public class WinScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Shows the Game Jolt login only while no user is verified.
		if (!GameJoltAPIManager.userVerified) {
			GJAPIHelper.Users.ShowLogin ();
		} else {
			// Verifies the user again, so that GameJoltAPIManager posts the golden log.
			GJAPIHelper.Users.GetFromWeb (GJAPI.Users.Verify);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
