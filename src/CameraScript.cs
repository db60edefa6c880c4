/*
 * Sizes the orthographic camera so the view is 7.5 world units wide on any screen, and quits on
 * the Android back key.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {


	public float spritesize;


	void Start () {

        Camera.main.orthographicSize = 7.5f / Screen.width * (Screen.height / 2);
    }
	
	// Update is called once per frame
	void Update () {
	
	
		if (Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
	
	}
}
