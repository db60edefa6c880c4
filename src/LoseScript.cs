using UnityEngine;

public class LoseScript : MonoBehaviour {
	private bool EndAnimation;
	private Animator anim;
	
	// Use this for initialization
	void Start () {
	anim = gameObject.GetComponent<Animator>();
		// BillControllerScript.anim is static, so Bill turns sad without a reference to him.
		BillControllerScript.anim.Play ("BillSad");
		// Verifies the web page's user again, so that GameJoltAPIManager posts the lost round.
		GJAPIHelper.Users.GetFromWeb (GJAPI.Users.Verify);
	}
	
	/// <summary>
	/// Awake runs before Start, so both score buttons appear as soon as this is spawned.
	/// </summary>
	void Awake () {
		Instantiate(ScoreButton);
		Instantiate(AddScoreButton);
	}

	public Transform ScoreButton;
	public Transform AddScoreButton;
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Called by an animation event; until then clicks and hover are ignored.
	/// </summary>
	void EndFiredAnimation() {
		EndAnimation = true;
	}
	
	void OnMouseDown() {
		if (!EndAnimation) {
			return;
		}
		
		
		Application.LoadLevel("GameScreen");
	}
	
	
	void OnMouseOver() {
		if (!EndAnimation) {
			return;
		}
		
		anim.Play("YoureFiredHover");
	}
	
	void OnMouseExit() {
		if (!EndAnimation) {
			return;
		}
		anim.Play("yourefiredunhover");
		
	}
}
