/*
 * Plays a random fly animation after a random delay; flown blocks replays until DoneFlying
 * restarts the wait.
 */
using UnityEngine;

public class RandomBird : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		_NextFly = Time.time + Random.Range(RangeMin, RangeMax);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Time.time >= _NextFly && !flown) {
			// Integer Range excludes the max, so this picks only Fly 1 or Fly 2.
			randomBird = string.Format("Fly {0}", Random.Range (1,3));
			anim.Play(randomBird);
			flown = true;
		}	
		}
		void DoneFlying () { //continues flying cycle
			anim.Play ("Wait");
			_NextFly = Time.time + Random.Range(RangeMin, RangeMax);
			flown = false;
		}
	
	private float _NextFly;
	private Animator anim;
	private bool flown;
	public float RangeMin;
	public float RangeMax;
	private string randomBird;
}
