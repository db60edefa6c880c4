using UnityEngine;

public class BadLog : MonoBehaviour {

	Animator anim;
	public Transform MoldPile;
	// Use this for initialization
	void Start () {
	
		anim = GetComponent<Animator>();

		// Integer Random.Range excludes the upper bound, so this picks MoldLog1 to MoldLog3.
		anim.Play(string.Format ("MoldLog{0}", Random.Range (1, 4)));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LogDoneSplitting(){
		Instantiate (MoldPile);
		Destroy (gameObject);
	}
}
