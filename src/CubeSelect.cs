/*
 * While enabled, listens for EasyTouch simple taps and turns any tapped object named "Cube" red,
 * keeping a reference so the next tap can restore it.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class CubeSelect : MonoBehaviour {
	
	GameObject cube ;

	void OnEnable()
	{
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}

	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}

	// Use this for initialization
	void Start () {
		cube = null;
	}

	void On_SimpleTap(Gesture gesture)
	{
		if(gesture.pickedObject != null && gesture.pickedObject.name == "Cube")
		{
			// Restore the old cube before reassigning, or it would stay red.
			ResetColor();
			cube = gesture.pickedObject;
			cube.GetComponent<Renderer>().material.color = Color.red;
		}
	}

	void ResetColor()
	{
		if(cube != null)
		{
			cube.GetComponent<Renderer>().material.color = new Color(60.0f/255.0f , 143.0f/255.0f,201.0f/255.0f);
		}
	}

}
