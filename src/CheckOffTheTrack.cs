using UnityEngine;

public class CheckOffTheTrack : MonoBehaviour {

	//左、右、左上、右上を入れると外れたとき

	public GameObject[] _triggers;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//全部チェック
		bool isOff = false;
		// Off the track only when every trigger reports a hit. An empty array never counts as off.
		foreach(GameObject trigger in _triggers)
		{
			if(!trigger.GetComponent<FlagTriggerEnter>().isHit())
			{
				isOff = false;
				break;
			}

			isOff = true;
		}
		
		//全部がtrueだったらコースアウト
		if(isOff)
		{
			// Called every frame while off. Only the first call ends the race.
			GameObject.Find(ApplicationDefine.TAG_RACE_CONTROLLER).GetComponent<RaceController>().offTheTrack();
		}
	}
}
