/*
 * Sizes a text button to the screen and hides it unless Google sign-in succeeded; a click opens
 * the leaderboard, and hovering turns it yellow.
 */
using UnityEngine;
using GooglePlayGames;

public class ScoreButtonScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The size is a thirtieth of the shorter screen side, so 1280x720 gives 24.
		gameObject.GetComponent<GUIText> ().fontSize = Mathf.Min (Screen.height, Screen.width) / 30;
		if (!GooglePlayGamesInit.googleAuthenticated) {
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.Quit ();
			}
		}
	}
	
	void OnMouseDown() {
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
		
	}
	
	void OnMouseOver() {

		gameObject.guiText.color = Color.yellow;
	}
	
	void OnMouseExit() {

		gameObject.guiText.color = Color.white;
		

	}
}
