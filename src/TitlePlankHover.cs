/*
 * Drives a title plank's hover and press animations through Animator bools, then starts sign-in
 * and loads the game scene.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class TitlePlankHover : MonoBehaviour {
	private Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseOver () {
		anim.SetBool ("PlankHover", true);
	}
	void OnMouseExit () {
		anim.SetBool ("PlankHover", false);
	}
	void OnMouseDown () {
		anim.SetBool ("PlankDown", true);
	}
	void DoneAnimating () {
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				// A failed sign-in leaves the flag false, which hides ScoreButtonScript's button.
				GooglePlayGamesInit.googleAuthenticated = true;
			}
		});
		Application.LoadLevel("GameScreen");
		
	}
}
