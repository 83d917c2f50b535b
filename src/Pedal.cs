/*
 * While a pedal button is held, each frame forwards accel or brake to the CarController; releasing
 * sends neutral once. CarMain then keeps applying neutral itself each frame until a pedal is
 * pressed again.
 */
using UnityEngine;

public class Pedal : MonoBehaviour {
	//アクセルとブレーキ用
	//押している間、種類ごとに車へ指示する
	
	//車を操作するオブジェクト
	public GameObject _carController;
	
	[System.Serializable]
	//ペダル用のフラグ
	public enum PedalType
	{
		Accel,
		Brake
	}
	public PedalType _pedalType;
	
	private bool _isPushing;
	
	public void push()
	{
		_isPushing = true;
	}
	
	public void release()
	{
		_isPushing = false;
		//アクセル等押してたら止める
		_carController.GetComponent<CarController>().neutral();
	}
	
	// Update is called once per frame
	void Update () {
		//ペダル用オブジェクトが踏まれてたら
		if(_isPushing){
			switch(_pedalType){
			case PedalType.Accel:
				//車にアクセルするように指示
				_carController.GetComponent<CarController>().accel();
				break;
			case PedalType.Brake:
				//車にブレーキするように指示
				_carController.GetComponent<CarController>().brake();
				break;
			}
		}
	}
}
