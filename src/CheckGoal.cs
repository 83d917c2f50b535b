/*
 * Tells the race-controller object to end the race when a car-body collider enters this trigger.
 */
using UnityEngine;

public class CheckGoal : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag(ApplicationDefine.TAG_CARBODY))
		{
			GameObject.Find(ApplicationDefine.TAG_RACE_CONTROLLER).GetComponent<RaceController>().goal();
		}
	}
}
