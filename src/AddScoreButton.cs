/*
 * Lets the player submit the run's totalLogCount to a leaderboard by clicking this text, then
 * shows the result. The static addedScore flag is reset when the scene starts and is set only by a
 * successful report callback. Update reads it to keep the result text shown, and OnMouseOver reads
 * it to stop the highlight.
 */
using UnityEngine;

public class AddScoreButton : MonoBehaviour {


	public static bool addedScore = false;


	// Use this for initialization
	void Start () {

		addedScore = false;
		// Font size follows the shorter screen side, so a 480x800 screen gives 15.
		gameObject.GetComponent<GUIText>().fontSize = Mathf.Min (Screen.height, Screen.width) / 32;
		if (GooglePlayGamesInit.googleAuthenticated == false) {
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Not on WinScreen, where a report shows the golden-log text instead.
		if(addedScore && Application.loadedLevel != 2){
			gameObject.GetComponent<GUIText>().text = "Score Added!";
		}
	}

	void OnMouseDown(){
		if (addedScore == false) {

			if (Application.loadedLevel == 2) {
				Social.ReportScore (BillControllerScript.totalLogCount, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
					if (success) {
						gameObject.guiText.text = "You got the Golden Log!";
						addedScore = true;
					} else {
						gameObject.guiText.text = "Error, Score not added.";
					}
				});
			} else {
				Social.ReportScore (BillControllerScript.totalLogCount, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
					if (success) {
						gameObject.guiText.text = "Score Added!";
						addedScore = true;
					} else {
						gameObject.guiText.text = "Error, Score not added.";
					}
				});
			}

		}

	}

	void OnMouseOver(){

		if (addedScore == false) {
			
			gameObject.guiText.color = Color.yellow;
			
			
		}
		
	}

	void OnMouseExit(){
		
		
		gameObject.guiText.color = Color.white;
		
	}
}
