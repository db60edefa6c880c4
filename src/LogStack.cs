/*
 * Declares a component whose Start and Update do nothing.
 */
using UnityEngine;

public class LogStack : MonoBehaviour {
	void Start () {}
	void Update () {}
}
