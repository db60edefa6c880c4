/*
 * Drives the chopping character. A space press or a new touch plays the chop animation unless
 * LogScript.lose is set, and trigger contact during that swing splits a log or a bad object. The
 * chopping flag lets only one object be hit per swing until BillDoneChopping clears it. The script
 * also draws totalLogCount on screen and places a new log stack each time logCount reaches
 * MaxPlanks.
 */
using UnityEngine;

public class BillControllerScript : MonoBehaviour {

	public static Animator anim;
	Animator loganim;
	public Transform Log;
	public AudioClip[] Chop;
	public AudioClip Miss;
	public Transform LogStack;
	public int MaxPlanks;
	float timeStamp;
	public static int logCount;
	public static int totalLogCount;
	bool chopping;
	public Font myFont;
	public Transform LoseScript;
	

	//For showing text
	private bool showText = true;
	private Rect textArea = new Rect(10, 10, Screen.width, Screen.height);
	
	void OnGUI()
	{
		if (showText) {
			GUIStyle labelStyle = new GUIStyle();
			labelStyle.font = myFont;
			labelStyle.normal.textColor = Color.white;

			// Labels are laid out for a 600x800 screen and then scaled, so a 1200x1600 screen
			// draws them twice as large.
			Vector2 nativeScaleRatio = new Vector2(Screen.width/600.0f, Screen.height/800.0f);
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(nativeScaleRatio.x, nativeScaleRatio.y, 1));
	
			GUI.Label(textArea, totalLogCount.ToString (), labelStyle);
		}
	}

	// Use this for initialization
	void Start () {
	
		anim = GetComponent<Animator> ();
		logCount = 0;
		totalLogCount = 0;

	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Space) && LogScript.lose == false) {
			anim.Play("BillChop");
		}

		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began && LogScript.lose == false) {
			
			anim.Play ("BillChop");
			

		}



		//RANDOM LOG STACK POSITION MANGEMENT
			if (logCount % MaxPlanks == 0 && logCount > 0) {

				// Stacks alternate between two columns and rise 0.31 for each pair. With 3
				// existing stacks the new one stays at x -2.065, y -2.27. With 2 it shifts to x
				// -1.645, z -2.3.
				int logStacks =  GameObject.FindGameObjectsWithTag ("LogStack").Length;
				Vector3 stackPosition = new Vector3 (-2.065f, -2.58f, -2.4f);

				if(logStacks % 2 == 0){
					stackPosition.x += 0.42f;
					stackPosition.z = -2.3f;
				}

				stackPosition.y += 0.31f * (logStacks/2);
				Instantiate (LogStack, stackPosition, Quaternion.identity);
				logCount = 0;
			} 

	}

		void OnTriggerEnter2D(Collider2D collision){
			if (collision.gameObject.tag == "Log" && chopping == false) {
				audio.PlayOneShot(Chop[Random.Range(0, 4)]);
				loganim = collision.gameObject.GetComponent<Animator>();
				loganim.SetBool("Split", true);
				chopping = true;

			}


			if (collision.gameObject.tag == "BadObject" && chopping == false) {
				audio.PlayOneShot(Miss);

				collision.gameObject.GetComponent<Animator>().Play("MoldSplit");
				chopping = true;
			}
	}

	void BillDoneChopping(){
		chopping = false;
		anim.Play ("BillPoised");
					   }

	void BillRest(){
		anim.Play ("BillIdle");
	}
}
