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
		// Any collider entering overwrites the flag, so a collider without the tag clears it.
		_isHit = col.gameObject.CompareTag(_targetTag);
	}
	void OnTriggerExit(Collider col)
	{
		// Any collider leaving clears the flag, whatever its tag.
		_isHit = false;
	}

	//ぶつかっているかどうか
	public bool isHit()
	{
		return _isHit;
	}
}
