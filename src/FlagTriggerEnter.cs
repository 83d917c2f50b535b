using UnityEngine;

public class FlagTriggerEnter : MonoBehaviour {
	//処理
	//onTriggerEnterで対象tagで当たってるか
	//isHitがかえす
	//inspectorにタグをセット可能にする
	
	//タグ
	public string _targetTag;
	
	//車がぶつかっているか
	private bool _isHit;

	void OnTriggerEnter(Collider col)
	{
		// Only a collider with the tag sets the flag; others leave it as it is.
		if(col.gameObject.CompareTag(_targetTag))
		{
			_isHit = true;
		}
	}
	void OnTriggerExit(Collider col)
	{
		// Only a collider with the tag leaving clears the flag.
		if(col.gameObject.CompareTag(_targetTag))
		{
			_isHit = false;
		}
	}

	//ぶつかっているかどうか
	public bool isHit()
	{
		return _isHit;
	}
}
