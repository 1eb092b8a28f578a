/*
 * Persistent singleton bootstrap that activates its children and survives scene loads. When
 * levelName is set, it polls every frame until both the ad and the analytics SDKs report ready,
 * then loads that scene, giving up after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SDKNet : MonoBehaviour {
	static SDKNet instance;
	public string levelName;

	void Awake()
	{
		// A later copy destroys its whole GameObject, so only the first instance stays.
		if (null == instance) {
			instance = this;
			DontDestroyOnLoad (gameObject);
			ActiveChild ();
		} else {
			Destroy (gameObject);
		}
	}


	void Start()
	{
		if (!string.IsNullOrEmpty(levelName))
		{
			StartCoroutine (WaitSdkReady ());
		}
	}

	IEnumerator WaitSdkReady()
	{
		float time = Time.time;
		while (true) {
			float deltaTime = Time.time - time;
			if (IsReady ()) {
				Debug.Log ("SDK Ready " + deltaTime);
				SceneManager.LoadScene (levelName);
				break;
			}
			// On timeout it only logs an error and does not load the scene.
			if (deltaTime > 2) {
				Debug.LogError ("SDK Ready TimeOut " + deltaTime);
				break;
			}
			yield return null;
		}
	}

	void ActiveChild ()
	{
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (true);
		}
	}

	public static bool IsReady()
	{
		return GameAD.IsReady () && GameAN.IsReady ();
	}
}
