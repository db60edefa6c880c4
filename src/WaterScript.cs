/*
 * Makes bodies inside its trigger rise and drift by Speed, then gives them gravity 1 when they
 * leave.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour {
	public float Speed;
	public int MaxPlanks;
	public Transform LogStack;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerStay2D(Collider2D collision) {	
		// Negative gravity lifts bodies, and the force is added again each physics step they stay.
		collision.gameObject.rigidbody2D.gravityScale = -1;
		collision.gameObject.rigidbody2D.angularDrag = 1;
		collision.gameObject.rigidbody2D.drag = 3;
		collision.gameObject.rigidbody2D.AddForce(new Vector2(Speed, 0));

	}
	
	void OnTriggerExit2D(Collider2D collision) {
		collision.gameObject.rigidbody2D.gravityScale = 1;
	}
}
