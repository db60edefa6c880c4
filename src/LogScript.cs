using UnityEngine;

public class LogScript : MonoBehaviour {
	private Animator anim;
	
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		// Integer Random.Range excludes the upper bound, so this plays Log1, Log2 or Log3.
		anim.Play(string.Format("Log{0}", Random.Range(1,4)));
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.transform.position.x < -1) {
			anim.SetBool("BadLog",true);
			gameObject.rigidbody2D.fixedAngle = false;

			// The lose flag is static and shared with Mold, so only one lose screen is spawned.
			if(!lose){
				Instantiate(LoseScript);
				lose = true;
			}
		}
	}
	
	public static bool lose = false;
	//transform to LoseScript
	public Transform LoseScript;

	public Transform LogHalfLeft;
	public Transform LogHalfRight;
	void LogDoneSplitting() {
		Instantiate(LogHalfLeft);
		Instantiate(LogHalfRight);
		Destroy(gameObject);
		// Called by an animation event once the split finishes.
		BillControllerScript.totalLogCount ++;
		// Checked after the count, so the 100th log still reports the golden log before WinScreen.
		ConveyorBeltScript.checkAchievements = true;
	}

}
