using UnityEngine;
using Umeng;
using Facebook.Unity;

public class GameAN : MonoBehaviour
{
	static bool isReadyFaceBook = false;

	private void Awake ()
	{
		InitUmeng ();
		InitFaceBook ();
	}

	void InitUmeng ()
	{
		#if UNITY_ANDROID
		string unityAppKey = "YOUR_UMENG_ANDROID_APP_KEY";
		#else
		string unityAppKey = "YOUR_UMENG_IOS_APP_KEY";
		#endif  
		Analytics.StartWithAppKeyAndChannelId (unityAppKey,"Android");
		Analytics.SetLogEnabled (false);
		GA.ProfileSignIn ("1111");
	}

	void InitFaceBook ()
	{
		if (!FB.IsInitialized) {
			FB.Init (InitCallback, OnHideUnity);
		} else {
			FB.ActivateApp ();
		}
	}

	void InitCallback ()
	{
		if (FB.IsInitialized) {
			isReadyFaceBook = true;
			// Signal an app activation App Event
			FB.ActivateApp ();
			LogEvent (FBEvent.ON_GAME_START);
		} else {
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}


	private void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
		
	public static void LogEvent (string eventID)
	{
		FB.LogAppEvent (eventID, 1f);
	}

	public static bool IsReady ()
	{
		return isReadyFaceBook;
	}
}
