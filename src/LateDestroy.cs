using UnityEngine;

public class LateDestroy : MonoBehaviour {
	
	//時間
	public float _time;

	// Use this for initialization
	void Start ()
	{
		// Destroys the object _time seconds after it starts.
		Destroy(this.gameObject, _time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
