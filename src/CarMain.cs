/*
 * Turns the car's pedal, steering and gear state into WheelCollider torques and steer angles, then
 * updates speed, gear, tachometer, engine pitch and speed text. The input methods are called from
 * outside. Pedal calls mostly set state that Update applies each frame, while the steering calls
 * write the front wheels' angle directly. Accel and brake values ramp by their deltas on each
 * frame the pedal stays in that state. Update looks up RaceController by tag every frame, and once
 * it reports the race finished, the car is held with full brake and no torque. Speed is computed
 * at the end of Update, so the limits inside it always use last frame's speed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CarMain : MonoBehaviour {
	//UI(スピーナー)の最大回転角
	public float _engineRotateMax;

	//駆動システム
	public DriveSystem _driveSystem;
	
	[System.Serializable]
	public enum DriveSystem
	{
		FF, //前輪駆動
		FR, //後輪駆動
		FourWD //四輪駆動
	}

	//停止ギアの番号
	private const int BACK_GEAR = 0;
	
	//ブレーキの効き具合の最低値
	private const float MIN_BRAKE = 0.2f;
	
	//アクセルの効き具合の最低値
	private const float MIN_ACCEL = 0.0f;
	
	//最大ギア数(バック含む)
	public int _maxGear = 5;
	
	//現在のギア
	private int _nowGear = 1;
	
	//エンジン
	public float _enginePower;
	
	//ブレーキ
	public float _brakePower;
	
	//アクセル操作の効き度合い
	public float _deltaAccel;
	
	//ブレーキ操作の効き度合い
	public float _deltaBrake;

	//ハンドルの最大値
	public float _steerAngleMax;
	
	//ハンドルの操作速度
	public float _steerSpeed;
	
	//タイヤオブジェクト
	public GameObject[] _frontWheel;
	/// <summary>
	/// Each entry needs a WheelCollider. Driven entries also need a Wheel component, which
	/// addMortorTorque tells about reverse gear. Only front entries receive steerAngle.
	/// </summary>
	public GameObject[] _rearWheel;
	
	//タイヤオブジェクト(3DModel)
	public GameObject[] _wheelObject;
	
	//ギアの最低速度
	public int[] _minGearSpeed;
	
	//ギアの最高速度
	public int[] _maxGearSpeed;
	
	//ブレーキランプ
	public GameObject _brakeLamp;
	
	//バックランプ
	public GameObject _backLamp;
	
	//ブレーキランプ色
	public Color32 _brakeColor;
	public Color32 _noBrakeColor;
	public Color32 _backColor;
	
	//重心位置
	private Vector3 _centerOfGravity;
	
	//ノーマルカメラ位置
	public Vector3 _normalCamPosition;
	
	//ノーマルカメラ角度
	public Vector3 _normalCamRotation;
	
	//ドライバー視点カメラの位置
	public Vector3 _driverPosition;
	
	//ドライバー視点カメラの角度
	public Vector3 _driverCamRotation;
	
	//ボンネット視点カメラの位置
	public Vector3 _bonnetPosition;
	
	//ボンネット視点カメラの角度
	public Vector3 _bonnetCamRotation;
	
	//タコメーターのオブジェクト
	public GameObject _takoMaterNeedle;

	/// <summary>
	/// Chooses which steering calls take effect: steerLeft, steerRight and steerNeutral act only in
	/// Arrow mode, and setSteer only in Slider or Device mode.
	/// </summary>
	public SteerType _steerType;
	
	[System.Serializable]
	public enum SteerType
	{
		//小さいのをちょっと
		Arrow,
		//uiのスライダー
		Slider,
		//デバイス
		Device,
	}


	//どのペダルの状態か
	private enum PedalStatus
	{
		Neutral,
		Accel,
		Brake
	}

	//アクセル状態
	private float _accel;
	
	//ブレーキ状態
	private float _brake;
	
	
	//ハンドルの状態
	private enum SteerStatus
	{
		Neutral,
		Left,
		Right
	}
	
	//どっち押してるとか押してないとか
	private SteerStatus _steerStatus;
	
	//ハンドル方向
	private float _steer;

	//変速機の種類
	public enum Transmission
	{
		MT,
		AT
	}
	
	private PedalStatus _pedalStatus;

	//エンジン音のオブジェクト
	public GameObject _soundEngineStart;
	public GameObject _soundEngine;

	//現在の速度(km/h)
	private float _nowSpeed;

	//速度表示オブジェクト
	public GameObject _textSpeedObject;

	//変速機の種類
	public Transmission _transmission;

	//バックギアか
	private bool _isBackGear;

	//エンジン出力(デフォルト値)
	private float _baseEnginePower;

	// Use this for initialization
	void Start ()
	{
		// Puts the center of mass at z = -1 in the body's local space, keeping its x and y;
		// assigning centerOfMass replaces the one Unity derives from the colliders.
		_centerOfGravity = rigidbody.centerOfMass;
		_centerOfGravity.z = -1f; //重心位置を
		rigidbody.centerOfMass = _centerOfGravity;

		// Kept because Update recomputes _enginePower from this base every frame; without it the
		// steering boost would compound frame after frame.
		_baseEnginePower = _enginePower;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//レース終わってなければ
		if(!GameObject.FindGameObjectWithTag(ApplicationDefine.TAG_RACE_CONTROLLER).GetComponent<RaceController>()._isRaceFinish){
			foreach(GameObject obj in _wheelObject)
			{
				// All wheel models spin at the first front collider's rpm, at rpm × 6 degrees per
				// second: 100 rpm gives 600°/s. _frontWheel must not be empty.
				obj.transform.Rotate( Vector3.right * _frontWheel[0].GetComponent<WheelCollider>().rpm * 6f * Time.deltaTime);
			}

			switch(_steerType)
			{
			case SteerType.Arrow:
				if( _steerStatus == SteerStatus.Neutral )
				{
					this.steerNeutral();
				}
				break;
			case SteerType.Slider:
				//uiのスライダーが変わったときに呼ばれる
				break;
			case SteerType.Device:
				//gyro
				// The tilt is read from gravity's sideways part, so it holds while the phone is held
				// still. Tilting left (counterclockwise) makes gravity.x negative and steers left.
				Input.gyro.enabled = true;
				Vector3 camRotate = Camera.main.transform.rotation.eulerAngles;
				camRotate.z = -Input.gyro.gravity.x * _steerAngleMax;
				Camera.main.transform.rotation = Quaternion.Euler(camRotate);
				this.setSteer(Input.gyro.gravity.x);
				break;
			}

			// Power grows with steering lock as _baseEnginePower × (1 + |_steer| /
			// _steerAngleMax): a base of 200 gives 300 at half lock and 400 at full lock.
			// _steerAngleMax must not be zero.
			_enginePower = _baseEnginePower * (1 + (Mathf.Abs(_steer) / _steerAngleMax) * 1);

			
			// Runs every frame for the state last set by accel(), brake() or pedalNeutral(); the
			// ramps advance once per frame, so how fast they rise depends on frame rate.
			switch(_pedalStatus)
			{
				//アクセル踏んでるとき
			case PedalStatus.Accel:
				// Only the driven axle gets torque; the other axle's motorTorque is zeroed so that
				// switching drive system leaves no torque on it.
				if(_driveSystem == DriveSystem.FF)
				{
					//前輪駆動なら前輪操作
					addMortorTorque(_frontWheel);
					foreach(GameObject r in _rearWheel)
					{
						r.GetComponent<WheelCollider>().motorTorque = 0;
					}
				}

				if(_driveSystem == DriveSystem.FR)
				{
					//後輪駆動なら後輪操作
					addMortorTorque(_rearWheel);
					foreach(GameObject f in _frontWheel)
					{
						f.GetComponent<WheelCollider>().motorTorque = 0;
					}
				}

				if(_driveSystem == DriveSystem.FourWD)
				{
					//フロントとリア(1フレームに1回だけ加算)
					addMortorTorque(_frontWheel.Concat(_rearWheel).ToArray());
				}

				//ブレーキ解除
				foreach(GameObject f in _frontWheel)
				{
					// Accelerating releases every brake, including the light brake that neutral
					// applies.
					f.GetComponent<WheelCollider>().brakeTorque = 0;
				}
				foreach(GameObject r in _rearWheel)
				{
					r.GetComponent<WheelCollider>().brakeTorque = 0;
				}
				
				//速度リミット
				if(_nowSpeed > _maxGearSpeed[_nowGear])
				{
					_brake = 1f;
				}
				else
				{
					_brake = 0f;
				}
				break;

				//ブレーキ踏んでるとき
			case PedalStatus.Brake:
				// The lamp turns to the brake color on each braking frame and back to
				// _noBrakeColor in the Neutral case; the Accel case leaves it unchanged.
				this._brakeLamp.renderer.material.color = _brakeColor;
				
				//それぞれブレーキ(1フレームに1回だけ加算)
				addBrakeTorque(_frontWheel.Concat(_rearWheel).ToArray());
				
				//消す
				foreach(GameObject f in _frontWheel)
				{
					// brake() sets _accel to 0, so this normally clears drive torque on all wheels
					// while braking.
					f.GetComponent<WheelCollider>().motorTorque = _accel*_enginePower;
				}
				foreach(GameObject r in _rearWheel)
				{
					r.GetComponent<WheelCollider>().motorTorque = _accel*_enginePower;
				}
				break;
				
				//何も踏んでないとき
			case PedalStatus.Neutral:
				this._brakeLamp.renderer.material.color = _noBrakeColor;
				// Re-applied every frame so neutral's zero torque and light brake hold for as long
				// as no pedal is pressed, not just at release.
				this.pedalNeutral();
				break;
			}

			//速度リミットプロトタイプ
			if(_nowSpeed > _maxGearSpeed[_nowGear])
			{
				// Only the accel value is cut, so on the next Accel frame addMortorTorque restarts
				// its ramp from _deltaAccel.
				_accel = MIN_ACCEL;
			}
			else if(_nowSpeed < 0)
			{
				_nowSpeed = 0;
			}

		}

		//レース終わったら止まる
		else{
			// After the race ends, every wheel gets full _brakePower and no motor torque each
			// frame; steerNeutral recenters the wheels only in Arrow mode.
			foreach(GameObject f in _frontWheel)
			{
				f.GetComponent<WheelCollider>().motorTorque = 0f;
				f.GetComponent<WheelCollider>().brakeTorque = _brakePower;
			}
			foreach(GameObject r in _rearWheel)
			{
				r.GetComponent<WheelCollider>().motorTorque = 0f;
				r.GetComponent<WheelCollider>().brakeTorque = _brakePower;
			}
			steerNeutral();
		}

		//速度計算
		_nowSpeed = this.calcNowSpeed();
		
		//トランスミッションから
		{
			//タコメータのUI回転処理
			//タコメーターとギアのリンク
			
			//タコメーターは1fから3f
			//nowギアの最高速度を2で割ったところがタコメーター中央
			//3fで最高速になる
			
			
			//*******************タコメータの計算***************************
			
			//nowでわったところが1fになるように
			float rotateRate = 1f + (Mathf.Abs(_nowSpeed) / (_maxGearSpeed[_nowGear] / 2));
			// rotateRate = 1 + |speed| / (gear top speed / 2), where the halving is an integer
			// division. A top speed of 100 at 50 km/h gives 2, and 100 km/h or more caps at 3. An
			// odd top speed such as 25 divides by 12.
			if(rotateRate > 3f)
			{
				rotateRate = 3f;
			}
			
			//MTだったら適切な位置でせったすだけ
			if(_transmission == Transmission.AT)
			{
				//ギアチェンジ
				if(rotateRate == 3f && _nowGear < _maxGearSpeed.Length - 1)
				{
					// AT shifts up once the cap is reached and down when rotateRate drops below
					// 1.5, i.e. under a quarter of the top speed. It moves at most one gear per
					// frame and never to gear 0. With a top speed of 100, 24 km/h gives 1.48 and a
					// downshift.
					_nowGear++;
				}
				else if(rotateRate < 1.5f && _nowGear > 1)
				{
					_nowGear--;
				}
			}
			
			Vector3 angle = _takoMaterNeedle.GetComponent<Image>().rectTransform.rotation.eulerAngles;
			// The angle is -(_engineRotateMax × rotateRate / 3) with up to ±2 degrees of random
			// jitter each frame: a maximum of 270 at rate 2 lands between -182 and -178.
			angle.z = -(_engineRotateMax* (rotateRate / 3f)+(Random.Range(-2f,2f)));
			_takoMaterNeedle.GetComponent<Image>().rectTransform.rotation = Quaternion.Euler(angle);
			
			//エンジン音のピッチ
			_soundEngine.GetComponent<AudioSource>().pitch = rotateRate;
			
			//テキスト更新
			_textSpeedObject.GetComponent<Text>().text = ((int)Mathf.Abs(_nowSpeed)).ToString();
		}
	}
	
	
	//モータートルクを追加
	private void addMortorTorque(GameObject[] wheel)
	{
		//アクセルにデルタ値を加算
		_accel += _deltaAccel;
		
		//ギア数字によって最高速度を落とす
		if(_nowSpeed > _minGearSpeed[_nowGear] && _accel > 1f)
		{
			// Past the gear's minimum speed, _accel keeps ramping but is capped at 1; below that
			// speed it is pinned to 0.5 on every call, so a gear engaged too slowly gives half
			// torque.
			_accel = 1f;
		}
		else if(_nowSpeed < _minGearSpeed[_nowGear])
		{
			_accel = 0.5f;
		}
		
		//タイヤにトルクを伝える
		//_enginePower(取説値) * _accel(操作による加減) * sign(正負)
		foreach(GameObject obj in wheel)
		{
			// Each driven wheel learns the reverse state, so its own correction for backward
			// rotation stays off while in reverse.
			obj.GetComponent<Wheel>().setIsBack(_isBackGear);
			// Reverse negates and halves torque: power 300 at _accel 1 gives 300 forward or -150
			// in reverse.
			obj.GetComponent<WheelCollider>().motorTorque = _enginePower * _accel * (!_isBackGear ? 1f : -0.5f);
		}
	}
	
	
	//ブレーキをタイヤに適用
	private void addBrakeTorque(GameObject[] wheel)
	{
		// Ramps by _deltaBrake per call and caps at 1: with a delta of 0.25, starting from 0, full
		// braking comes after four frames.
		_brake += _deltaBrake;
		
		if(_brake > 1f)
		{
			_brake = 1f;
		}
		
		foreach(GameObject obj in wheel)
		{
			obj.GetComponent<WheelCollider>().brakeTorque = _brakePower * _brake;
		}
	}
	
	//***********************外部からの操作***********************
	
	//アクセル踏んだとき
	public void accel()
	{
		_pedalStatus = PedalStatus.Accel;
		_brake = 0f;
		//走行中だったらエンジン音をスタートのやつを止める
		if(_soundEngineStart.audio.isPlaying)
		{
			// Stops the engine-start sound if it is still playing when the accelerator is pressed.
			_soundEngineStart.audio.Stop();
		}
	}
	
	//ブレーキ踏んだとき
	public void brake()
	{
		_pedalStatus = PedalStatus.Brake;
		// Zeroing _accel makes the Brake case in Update write no drive torque and restarts the
		// accel ramp on the next press.
		_accel = MIN_ACCEL;
	}
	
	//何も踏んでないとき
	public void pedalNeutral()
	{
		_pedalStatus = PedalStatus.Neutral;
		//_accelのリセットはエボ時とかにこっちが前のままだとで進む
		_accel = MIN_ACCEL;
		//スピード早く落とす処理
		if(Mathf.Abs(_nowSpeed) > 1f)
		{
			// Above 1 km/h in either direction, a light brake of MIN_BRAKE × _brakePower slows the
			// car faster; at or below that speed, _brake keeps its earlier value.
			_brake = MIN_BRAKE;
		}
		
		foreach(GameObject f in _frontWheel)
		{
			//駆動輪だけ
			if(_driveSystem == DriveSystem.FF || _driveSystem == DriveSystem.FourWD)
			{
				// Only driven wheels are written, always with 0, since _accel was just reset.
				f.GetComponent<WheelCollider>().motorTorque = _enginePower * _accel;
			}
			//ブレーキはかかってる
			f.GetComponent<WheelCollider>().brakeTorque = _brakePower * _brake;
		}
		foreach(GameObject r in _rearWheel)
		{
			//駆動輪だけ
			if(_driveSystem == DriveSystem.FR || _driveSystem == DriveSystem.FourWD)
			{
				r.GetComponent<WheelCollider>().motorTorque = _enginePower * _accel;
			}
			//ブレーキはかかってる
			r.GetComponent<WheelCollider>().brakeTorque = _brakePower * _brake;
		}
	}
	
	//****************************ハンドル操作*****************************
	
	//ハンドル左
	public void steerLeft()
	{
		// Each call moves the angle by _steerSpeed × deltaTime: at 60 per second and 30 fps, one
		// frame turns 2 degrees. In other modes the call does nothing.
		if(_steerType == SteerType.Arrow){
			this._steerStatus = SteerStatus.Left;
			
			//左ハンドルだから数値は-
			_steer -= _steerSpeed * Time.deltaTime;
			//最大値を制限
			if(_steer < -_steerAngleMax)
			{
				_steer = -_steerAngleMax;
			}
			
			//各タイヤに適用
			foreach(GameObject f in _frontWheel)
			{
				f.GetComponent<WheelCollider>().steerAngle = _steer;
			}
		}
	}
	
	//ハンドル右
	public void steerRight()
	{
		if(_steerType == SteerType.Arrow){
			this._steerStatus = SteerStatus.Right;
			
			//右ハンドルだから数値は+
			_steer += _steerSpeed * Time.deltaTime;
			//最大値を制限
			if(_steer > _steerAngleMax)
			{
				_steer = _steerAngleMax;
			}
			
			//各タイヤに適用
			foreach(GameObject f in _frontWheel)
			{
				f.GetComponent<WheelCollider>().steerAngle = _steer;
			}
		}
	}
	
	//ハンドル操作しない
	public void steerNeutral()
	{
		// Snaps straight at once rather than easing back; in Arrow mode Update calls it every
		// frame while no arrow is pressed.
		if(_steerType == SteerType.Arrow){
			this._steerStatus = SteerStatus.Neutral;
			_steer = 0f;
			foreach(GameObject f in _frontWheel)
			{
				f.GetComponent<WheelCollider>().steerAngle = _steer;
			}
		}
	}

	//直接数値を指定する
	public void setSteer(float steer)
	{
		// Input is clamped to -1..1 and scaled to ±_steerAngleMax, so 0.5 with a maximum of 30
		// gives 15 degrees; Arrow mode ignores it.
		if(steer > 1f)
		{
			steer = 1f;
		}
		if(steer < -1f)
		{
			steer = -1f;
		}
		if(_steerType == SteerType.Slider || _steerType == SteerType.Device)
		{
			_steer = _steerAngleMax * steer;
			//各タイヤに適用
			foreach(GameObject f in _frontWheel)
			{
				f.GetComponent<WheelCollider>().steerAngle = _steer;
			}
		}
	}
	
	//***************駆動系*******************************
	
	//駆動システムを変更する
	public void setDriveSystem(DriveSystem driveSystem)
	{
		// Takes effect on the next Accel frame, which zeroes the motor torque of the axle that is
		// no longer driven.
		_driveSystem = driveSystem;
	}
	
	//ハンドル操作方法
	public void setSteerType(SteerType steerType)
	{
		_steerType = steerType;
	}

	//シフトアップ
	public void shiftUp()
	{
		// Manual shifts clamp to 1.._maxGear, so _minGearSpeed and _maxGearSpeed need at least
		// _maxGear + 1 entries. In AT mode, Update may shift again on the next frame.
		_nowGear++;
		if(_nowGear > _maxGear)
		{
			_nowGear = _maxGear;
		}
		Debug.Log(_nowGear + "速");
	}
	public void shiftDown()
	{
		_nowGear--;
		if(_nowGear < 1)
		{
			_nowGear = 1;
		}
		Debug.Log(_nowGear + "速");
	}
	
	//mt
	public void setMT()
	{
		this._transmission = Transmission.MT;
	}
	
	//at
	public void setAT()
	{
		this._transmission = Transmission.AT;
	}

	//バックギアトグル
	public void toggleBackGear()
	{
		// Reverse changes only the torque sign and size in addMortorTorque; the gear number stays
		// as it is.
		_isBackGear = !_isBackGear;
		if(_isBackGear)
		{
			//バックランプ
			_backLamp.renderer.material.color = _backColor;
		}
		else
		{
			//バックランプ
			_backLamp.renderer.material.color = Color.white;
		}
	}
	
	//現在の速度を計算
	private float calcNowSpeed()
	{
		// Each wheel gives rpm × circumference (2π × radius, m) × 60 / 1000 in km/h: 500 rpm at
		// radius 0.5 gives 94.2. The sum is always divided by 4, so the result is an average only
		// with four wheels in total.
		float tmpSpeed = 0f;

		//タイヤ一つずつ計算
		foreach(GameObject wheel in _frontWheel)
		{
			WheelCollider tmpWheel = wheel.GetComponent<WheelCollider>();
			tmpSpeed += (tmpWheel.rpm * 60.0f
			          * 2f * Mathf.PI * tmpWheel.radius
			          / 1000f );
		}
		foreach(GameObject wheel in _rearWheel)
		{
			WheelCollider tmpWheel = wheel.GetComponent<WheelCollider>();
			tmpSpeed += (tmpWheel.rpm * 60.0f
			          * 2f * Mathf.PI * tmpWheel.radius
			          / 1000f );
		}
		
		return tmpSpeed / 4;
	}
}
