/*
 * Feeds UI steering to the CarController. Left and right buttons call steerLeft or steerRight
 * every frame while held and steerNeutral on release. A slider passes its value through setSteer,
 * and resetSteer returns both to 0. CarMain acts on the button calls only in Arrow mode and on
 * slider values only in Slider or Device mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class Steer : MonoBehaviour {
	//左右それぞれのあれ
	
	//ハンドルを操作するオブジェクトをセットする
	public GameObject _carController;
	
	[System.Serializable]
	public enum SteerType
	{
		Left,
		Right,
	}
	
	public SteerType _steerType;
	
	private bool _isPushing;
	
	
	// Update is called once per frame
	void Update () {
		//押されてたら車側に指示する
		if(_isPushing){
			switch(_steerType){
			case SteerType.Left:
				_carController.GetComponent<CarController>().steerLeft();
				break;
			case SteerType.Right:
				_carController.GetComponent<CarController>().steerRight();
				break;
			}
		}
	}
	
	//押した
	public void push()
	{
		_isPushing = true;
	}
	
	//離した
	public void release()
	{
		_isPushing = false;
		
		//離したので、車にステアリング方向を戻すように指示
		_carController.GetComponent<CarController>().steerNeutral();
		
	}

	//スライダーのバーを動かすたびに呼ばれる
	public void setSteer()
	{
		_carController.GetComponent<CarController>().setSteer(GetComponent<Slider>().value);
	}

	//スライダーをもとに戻す
	public void resetSteer()
	{
		//sliderのvalueを0に戻し、車のハンドル値も0に設定する
		GetComponent<Slider>().value = 0;
		_carController.GetComponent<CarController>().setSteer(0);
	}
}
