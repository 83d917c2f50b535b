using UnityEngine;

/// <summary>
/// Spawns smoke every frame while the car body turns at 0.4 rad/s or more and this wheel exceeds
/// 200 rpm. Out of reverse, backward rpm gets its torque forced positive ×10.
/// </summary>
public class Wheel : MonoBehaviour {

	//煙オブジェクト
	public GameObject _smoke;

	//同サウンド
	public GameObject _squealSound;

	//バックギアか
	private bool _isBack;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		//横すべり
		//WheelColliderのリジッドボディの  角速度ベクトル  の長さ
		if((this.GetComponent<WheelCollider>().attachedRigidbody.angularVelocity.magnitude >= 0.4) && (this.GetComponent<WheelCollider>().rpm > 200))
		{
			//スモーク
			GameObject.Instantiate(_smoke, this.transform.position, _smoke.transform.rotation);
			
			//スキール
			//まだなってなかったら
			if(!_squealSound.audio.isPlaying)
			{
				//再生
				_squealSound.audio.Play();
			}
		}

		//音止めてる
		else
		{
			// The squeal stops as soon as either skid condition fails.
			if(_squealSound.audio.isPlaying)
			{
				_squealSound.audio.Stop();
			}
		}


		//バックギアでないのに逆回転していたら
		if(!_isBack && this.GetComponent<WheelCollider> ().rpm < 0 )
		{
			//バックギアじゃないときに逆回転してないかとちゃんとやる
			GetComponent<WheelCollider>().motorTorque = Mathf.Abs( GetComponent<WheelCollider> ().motorTorque ) * 10f;
		}
	}

	//IsBack
	public void setIsBack(bool isBack)
	{
		// Set by CarMain each frame this wheel is driven.
		this._isBack = isBack;
	}
}
