using UnityEngine;

public class AutoDestroy : MonoBehaviour {
	
	//時間
	public float _destroyTime;

	// Use this for initialization
	void Start ()
	{
		// Destroys the object _destroyTime seconds after it starts.
		Destroy(this.gameObject, _destroyTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
