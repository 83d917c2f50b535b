using UnityEngine;

public class RaceController : MonoBehaviour {

	//レースが終わったか
	public bool _isRaceFinish;

	//コースアウトのキャンバス
	public GameObject _canvasOffTheTrackl;

	//ゴールのキャンバス
	public GameObject _canvasGoal;

	//タイムオブジェクト
	public GameObject _raceTime;


	// Use this for initialization
	void Start () {
		// About ten times Unity's default -9.81. This applies to every rigidbody in the scene.
		Physics.gravity = new Vector3(0f,-98f,0f);
		// Timing starts with the scene.
		_raceTime.GetComponent<RaceTime>().start();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape, which is the back button on Android, reloads the "main" scene.
			Application.LoadLevel("main");
		}
	}

	//コース外に行ったとき呼ばれる
	public void offTheTrack()
	{
		// Whichever of off-track or goal comes first ends the race. Later calls do nothing.
		if(!_isRaceFinish){

			//コースアウトしたフラグを立てる
			_isRaceFinish = true;
			
			//コースアウト表示
			_canvasOffTheTrackl.GetComponent<Canvas>().enabled = true;
			
			//タイムの計測をやめる
			_raceTime.GetComponent<RaceTime>().stop();
		}
	}

	//ゴールした時
	public void goal()
	{
		if(!_isRaceFinish){

			//ゴールしたら終了
			_isRaceFinish = true;
			
			//ゴールの表示
			_canvasGoal.GetComponent<Canvas>().enabled = true;
			
			//タイムの計測を止める
			_raceTime.GetComponent<RaceTime>().stop();
		}
	}
}
