using UnityEngine;

public class DebugChangeSteerType : MonoBehaviour {
	
	//ハンドルを持っているオブジェクト
	public GameObject _carObject;

	//ハンドル操作方法
	public CarMain.SteerType _steerType;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//ハンドル操作方法を変更する
	public void setSteerType()
	{
		// Switches how CarMain accepts steering: arrows, slider or device tilt.
		_carObject.GetComponent<CarMain>().setSteerType(this._steerType);
	}
}
