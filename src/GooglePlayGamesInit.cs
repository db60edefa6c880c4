using UnityEngine;
using GooglePlayGames;

public class GooglePlayGamesInit : MonoBehaviour {
	public static bool googleAuthenticated = false;
	// Use this for initialization
	void Start () {
		// Makes Play Games the active Social platform, which ScoreButtonScript casts Social.Active
		// to.
		PlayGamesPlatform.Activate ();
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if (Input.GetKeyDown(KeyCode.Escape)) {
				Application.Quit();
			}
		}
	}
}
