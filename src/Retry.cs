using UnityEngine;

public class Retry : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//リトライ
	public void retry()
	{
		// Reloading "main" recreates the scene, so the timer and finish flag start over.
		Application.LoadLevel("main");
	}
}
