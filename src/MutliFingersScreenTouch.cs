/*
 * On each touch start that picks no object, spawns a copy of touchGameObject at the touch's world
 * point and gives it the finger index.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MutliFingersScreenTouch : MonoBehaviour {

	public GameObject touchGameObject;


	void OnEnable () {
		EasyTouch.On_TouchStart += On_TouchStart;
	}

	void OnDisable () {
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void On_TouchStart(Gesture gesture){
		if (gesture.pickedObject == null) {
			Vector3 pos = gesture.GetTouchToWorldPoint (5) ;
			GameObject go = Instantiate (touchGameObject, pos, Quaternion.identity);
			// touchGameObject must carry a FingerTouch component, or GetComponent returns null and
			// InitTouch throws.
			go.GetComponent<FingerTouch>().InitTouch(gesture.fingerIndex);

		}
	}
		
}
