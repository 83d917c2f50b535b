using UnityEngine;

public class DebugChangeDriveSystem : MonoBehaviour {

	//何駆か
	public CarMain.DriveSystem _driveSystem;
	//CarObjectをセットしてもらう
	public GameObject _car;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void tap()
	{
		// The new drive system takes effect from the car's next Update.
		_car.GetComponent<CarMain>().setDriveSystem(_driveSystem);
	}
}
