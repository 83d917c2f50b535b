using UnityEngine;
using UnityEngine.UI;

public class RaceTime : MonoBehaviour {

	//レースの経過秒数
	private float _time;

	//計測するかどうか
	private bool _startTimer;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		//スタートフラグ
		if(_startTimer){
			// Counts scaled time only while started. Shown with three decimals: 12.3456 becomes
			// "12.346".
			_time += Time.deltaTime;

			//タイム更新
			this.gameObject.GetComponent<Text>().text = _time.ToString("F3");
		}
	}

	//計測開始
	public void start()
	{
		// Does not reset _time, so a restart continues the count.
		_startTimer = true;
	}

	//計測終了
	public void stop()
	{
		_startTimer = false;
	}
}
