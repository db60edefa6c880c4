/*
 * Runs the conveyor. It spawns random log or bad-object prefabs at random intervals, pushes each
 * body resting on it at the current speed, and plays music and engine sounds. Belt speed, spawn
 * interval, music track and pitch step up as BillControllerScript.totalLogCount passes fixed
 * thresholds, and reaching Win loads WinScreen. The shared LogScript.lose flag freezes the belt,
 * and achievements are reported in FixedUpdate whenever checkAchievements is set.
 */
using UnityEngine;
using System.Collections;

public class ConveyorBeltScript : MonoBehaviour {

	
	public Transform[] LogOrBad;

	float speed;
	float RangeMin;
	float RangeMax;
	int Level1;
	int Level2 = 5;
	int Level3 = 10;
	int Level4 = 30;
	int Level5 = 50;
	int Level6 = 60;
	int Level7 = 80;
	int Win = 100;
	int setLevel;
	bool jrlogger;
	bool logger;
	bool seasonedlogger;
	bool expertlogger;
	bool thegoldenlog;
	public static bool checkAchievements = false;

	Animator anim;


	public static bool won;

	float _NextSpawn;

	public AudioClip[] MusicClips;

	public AudioClip[] ConveyorSounds;

	bool lost;

	public int currentClip;

	// Use this for initialization
	void Start () {

		LogScript.lose = false;

		// RangeMin and RangeMax are still 0 here, so the first spawn falls due on the first
		// Update.
		_NextSpawn = Time.time+Random.Range(RangeMin,RangeMax);

		anim = gameObject.GetComponent<Animator> ();
		StartCoroutine(WaitForCurrentClip());

		conveyorengine = GameObject.Find("ConveyorEngine");
		StartCoroutine("WaitForConveyorStart");

	}

	GameObject conveyorengine;


	/// <summary>
	/// Each pass plays MusicClips[currentClip], waits for it to end and then starts a new pass. A
	/// level change therefore switches the track only at the next clip boundary.
	/// </summary>
	IEnumerator WaitForCurrentClip(){
		audio.clip = MusicClips [currentClip];
		audio.Play();
		while(audio.isPlaying){
			yield return null;
		}
		StartCoroutine(WaitForCurrentClip());
		
	}

	/// <summary>
	/// Lets the engine's current sound finish before switching to the looping ConveyorSounds[1].
	/// </summary>
	IEnumerator WaitForConveyorStart(){

		
		while(conveyorengine.audio.isPlaying){
			yield return null;
		}

		conveyorengine.audio.clip = ConveyorSounds [1];
		conveyorengine.audio.loop = true;
		conveyorengine.audio.Play();
		
	}
	// Update is called once per frame
	void Update () {

		// The lost flag makes the stop sound and the belt freeze happen once, not on every frame
		// after losing.
		if(LogScript.lose == true && lost == false){

			conveyorengine.audio.clip = ConveyorSounds [2];
			conveyorengine.audio.loop = false;
			conveyorengine.audio.pitch = 1;
			conveyorengine.audio.Play();

			anim.speed = 0f;
			lost = true;
		}

		if (LogScript.lose == false) {
			// Belt animation speed follows belt speed; for example, a speed of -3 gives 1.5.
			anim.speed = Mathf.Abs (speed) / 2;
		}

		// Level1 is never assigned, so it is 0 and this block applies on every frame. The later
		// blocks run in ascending order and each one overrides the one before, so the highest
		// threshold reached wins. At 35 logs, the blocks up to Level4 apply, ending with speed -4,
		// spawns every 0.3 to 0.7 seconds and clip 3.
		if (BillControllerScript.totalLogCount >= Level1 || setLevel == 1) {
			RangeMin = 1f;
			RangeMax = 2f;
			speed = -1.3f;

			currentClip = 0;

			conveyorengine.audio.pitch = 0.8f;
		}
		if (BillControllerScript.totalLogCount >= Level2 || setLevel == 2) {
			RangeMin = 0.4f;
			RangeMax = 2f;
			speed = -2f;
			currentClip = 1;

			audio.pitch = 1.05f;

			conveyorengine.audio.pitch = 0.85f;
		}
		if (BillControllerScript.totalLogCount >= Level3 || setLevel == 3) {
			RangeMin = 0.3f;
			RangeMax = 1f;
			speed = -3f;

			currentClip = 2;

			audio.pitch = 1.1f;

			conveyorengine.audio.pitch = 0.9f;
		}
		if (BillControllerScript.totalLogCount >= Level4 || setLevel == 4) {
			RangeMin = 0.3f;
			RangeMax = 0.7f;
			speed = -4f;

			currentClip = 3;

			audio.pitch = 1.15f;

			conveyorengine.audio.pitch = 0.95f;
		}
		if (BillControllerScript.totalLogCount >= Level5 || setLevel == 5) {
			RangeMin = 0.3f;
			RangeMax = 0.6f;
			speed = -5f;

			currentClip = 4;
			audio.pitch = 1.2f;

			conveyorengine.audio.pitch = 1;
		}
		if (BillControllerScript.totalLogCount >= Level6 || setLevel == 6) {
			RangeMin = 0.4f;
			RangeMax = 0.5f;
			speed = -6f;

			currentClip = 5;
			audio.pitch = 1.25f;

			conveyorengine.audio.pitch = 1.05f;
		}
		if (BillControllerScript.totalLogCount >= Level7 || setLevel == 7) {
			RangeMin = 0.3f;
			RangeMax = 0.3f;
			speed = -6f;

			currentClip = 6;
			audio.pitch = 1.3f;

			conveyorengine.audio.pitch = 1.05f;
		}

		if (BillControllerScript.totalLogCount >= Win) {
			Application.LoadLevel("WinScreen");
		}

		if (Time.time >= _NextSpawn && LogScript.lose == false) {

			Instantiate (LogOrBad [Random.Range (0, LogOrBad.Length)]);
			// At Level7 both bounds are 0.3, so spawns come every 0.3 seconds.
			_NextSpawn = Time.time+Random.Range(RangeMin,RangeMax);

		}

	

	}


	void FixedUpdate () {
	
		// Runs only after a chopped log sets the flag. An achievement is marked done only on success,
		// so failed reports are retried on the next chopped log.
		if (checkAchievements == true) {

			if(BillControllerScript.totalLogCount >= 20 && jrlogger == false){
				Social.ReportProgress("ACHIEVEMENT_JR_LOGGER_ID_PLACEHOLDER", 100.0f, (bool success) => {
				// handle success or failure
					if(success){
						jrlogger = true;
					}
				})	;
			}

			if(BillControllerScript.totalLogCount >= 30 && logger == false){
				Social.ReportProgress("ACHIEVEMENT_LOGGER_ID_PLACEHOLDER", 100.0f, (bool success) => {
					// handle success or failure
					if(success){
						logger = true;
					}
				})	;
			}

			if(BillControllerScript.totalLogCount >= 50 && seasonedlogger == false){
				Social.ReportProgress("ACHIEVEMENT_SEASONED_LOGGER_ID_PLACEHOLDER", 100.0f, (bool success) => {
					// handle success or failure
					if(success){
						seasonedlogger = true;
					}
				})	;
			}
			
			if(BillControllerScript.totalLogCount >= 70 && expertlogger == false){
				Social.ReportProgress("ACHIEVEMENT_EXPERT_LOGGER_ID_PLACEHOLDER", 100.0f, (bool success) => {
					// handle success or failure
					if(success){
						expertlogger = true;
					}
				})	;
			}
			
			if(BillControllerScript.totalLogCount >= Win && thegoldenlog == false){
				Social.ReportProgress("ACHIEVEMENT_GOLDEN_LOG_ID_PLACEHOLDER", 100.0f, (bool success) => {
					// handle success or failure
					if(success){
						thegoldenlog = true;
					}
				})	;
			}

			// The flag is cleared right after the reports are issued, so the checks run again only
			// when it is set anew.
			checkAchievements = false;
		}
	
	
	}

	void OnCollisionStay2D(Collision2D collision){
		
		
		if (LogScript.lose == false) {
			// Only the horizontal velocity is replaced with the belt speed; the vertical velocity
			// is kept, so items still fall.
			collision.gameObject.rigidbody2D.velocity = new Vector2 (speed, collision.gameObject.rigidbody2D.velocity.y);
			
		} else {

			// After losing, the belt stops pushing, and drag slows the items resting on it.
			collision.gameObject.rigidbody2D.drag = 3f;
		}

	}
}
