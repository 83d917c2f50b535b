using UnityEngine;

public class CarCamera : MonoBehaviour {
	//追従する車のオブジェクト
	public GameObject _carObject;

	//カメラの種類(0:ノーマル 1:追従 2:ドライバー視点 3:ボンネット視点)
	public int _cameraType;

	//ドライバー視点カメラの角度
	public Vector3 _driverCamRotation;

	//ボンネット視点カメラの角度
	public Vector3 _bonnetCamRotation;

	//車とカメラの位置の差
	private Vector3 _offsetPosition;

	//追従の滑らかさ
	public float _smoothing = 5f;

	// Use this for initialization
	void Start ()
	{
		// Only the y part of this starting offset is used, by the chase view, as the camera's
		// height above the car.
		_offsetPosition = transform.position - _carObject.transform.position;
	}

	void FixedUpdate ()
	{
		switch(_cameraType)
		{
		case 0:
			//ノーマルカメラ
			transform.parent = _carObject.transform;
			transform.localPosition = _carObject.GetComponent<CarMain>()._normalCamPosition;
			transform.localRotation = Quaternion.Euler(_carObject.GetComponent<CarMain>()._normalCamRotation);
			break;
		case 1:
			//車を追いかけるカメラ
			transform.parent = null;
			Vector3 targetPosition = _carObject.transform.position;
			targetPosition.y += _offsetPosition.y;
			// Moves _smoothing × deltaTime of the remaining distance each physics step (10% at 5 and
			// 0.02 s), so the chase view trails the car and eases in.
			transform.position = Vector3.Lerp(transform.position, targetPosition, _smoothing * Time.deltaTime);
			transform.LookAt(_carObject.transform.position);
			//見下ろす角度を制限
			if(transform.rotation.eulerAngles.x > 30f)
			{
				Vector3 angle = transform.rotation.eulerAngles;
				angle.x = 30f;
				transform.rotation = Quaternion.Euler(angle);
			}
			break;
		case 2:
			//ドライバー視点
			transform.parent = _carObject.transform;
			transform.localPosition = _carObject.GetComponent<CarMain>()._driverPosition;
			transform.localRotation = Quaternion.Euler(_carObject.GetComponent<CarMain>()._driverCamRotation);
			break;
		case 3:
			//ボンネット視点
			transform.parent = _carObject.transform;
			transform.localPosition = _carObject.GetComponent<CarMain>()._bonnetPosition;
			transform.localRotation = Quaternion.Euler(_carObject.GetComponent<CarMain>()._bonnetCamRotation);
			break;
		}
	}

	//次のカメラに切り替える
	public void nextAngle()
	{
		// Cycles through the four views: 0, 1, 2, 3, then back to 0.
		_cameraType = (_cameraType + 1) % 4;
	}
}
