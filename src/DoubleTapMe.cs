/*
 * Recolors this object randomly on each EasyTouch double tap that picks it, subscribing while
 * enabled.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class DoubleTapMe : MonoBehaviour {


	void OnEnable()
	{
		EasyTouch.On_DoubleTap += On_DoubleTap;
	}

	void OnDisable () {
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent(){
		EasyTouch.On_DoubleTap -= On_DoubleTap;
	}


	// At the double tap
	void On_DoubleTap(Gesture gesture)
	{
		// The event is global, so this check limits recoloring to the tapped instance.
		if( gesture.pickedObject == this.gameObject){
			this.gameObject.GetComponent<Renderer>().material.color = new Color( Random.Range(0f,1f), Random.Range(0f,1f), Random.Range(0f,1f));
		}	
	}
}
