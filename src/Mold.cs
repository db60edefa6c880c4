using UnityEngine;

public class Mold : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Ends the round on the first frame a mold exists; the shared flag stops a second lose
		// screen.
		if (!LogScript.lose) {
			LogScript.lose = true;
			Instantiate(LoseScript);
		}
	}
	public Transform LoseScript;
}
