using UnityEngine;

public class CreditLink : MonoBehaviour {


	// Use this for initialization
	void Start () {
	 
		// Integer division on the smaller side; 480 gives a font size of 14.
		gameObject.GetComponent<GUIText>().fontSize = Mathf.Min (Screen.height, Screen.width) / 34;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
