using UnityEngine;

/// <summary>
/// Passes UI input to the CarMain on the car object. Every call is forwarded unchanged.
/// </summary>
public class CarController : MonoBehaviour {
	//車のオブジェクト
	private GameObject _carObject;
	// Use this for initialization
	void Start () {
		// Looked up once at start. If no object has the Car tag, every method below throws.
		_carObject = GameObject.FindGameObjectWithTag(ApplicationDefine.TAG_CAR);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// アクセル
	/// </summary>
	public void accel()
	{
		_carObject.GetComponent<CarMain>().accel();
	}

	/// <summary>
	/// ブレーキ
	/// </summary>
	public void brake()
	{
		_carObject.GetComponent<CarMain>().brake();
	}

	/// <summary>
	/// 何も踏んでいない
	/// (ペダルを離す)
	/// </summary>
	public void neutral()
	{
		// Clears both pedals. Pedal calls this when either pedal is released.
		_carObject.GetComponent<CarMain>().pedalNeutral();
	}

	/// <summary>
	/// ハンドル左
	/// </summary>
	public void steerLeft()
	{
		_carObject.GetComponent<CarMain>().steerLeft();
	}

	/// <summary>
	/// ハンドル右
	/// </summary>
	public void steerRight()
	{
		_carObject.GetComponent<CarMain>().steerRight();
	}

	/// <summary>
	/// ハンドルの手を離す
	/// </summary>
	public void steerNeutral()
	{
		_carObject.GetComponent<CarMain>().steerNeutral();
	}

	/// <summary>
	/// ハンドル操作値
	/// 外部端末でのステア用
	/// </summary>
	public void setSteer(float steer)
	{
		// Expected range is -1 to 1. CarMain clamps values outside it.
		_carObject.GetComponent<CarMain>().setSteer(steer);
	}

	/// <summary>
	/// シフトアップ
	/// </summary>
	public void shiftUp()
	{
		_carObject.GetComponent<CarMain>().shiftUp();
	}

	/// <summary>
	/// シフトダウン
	/// </summary>
	public void shiftDown()
	{
		_carObject.GetComponent<CarMain>().shiftDown();
	}

	/// <summary>
	/// mtモード
	/// </summary>
	public void setMT()
	{
		_carObject.GetComponent<CarMain>().setMT();
	}

	/// <summary>
	/// atモード
	/// </summary>
	public void setAT()
	{
		_carObject.GetComponent<CarMain>().setAT();
	}

	/// <summary>
	/// バックギアトグル
	/// </summary>
	public void toggleBackGear()
	{
		_carObject.GetComponent<CarMain>().toggleBackGear();
	}
}
