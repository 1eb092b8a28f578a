/*
 * Test screen that wires eight UI buttons to the matching GameAD calls, each passed no ad unit, so
 * the first id of each format is used. Every Button field must be assigned before Start runs,
 * since AddListener on a null field throws.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class GameADTest : MonoBehaviour {
	public Button buttonCreateBanner ;
	public Button buttonDestroyBanner ;
	public Button buttonShowBanner ;
	public Button buttonHideBanner ;
	public Button buttonLoadInterstitial ;
	public Button buttonShowInterstitial ;
	public Button buttonLoadRewardedVideo ;
	public Button buttonShowRewardedVideo ;

	// Use this for initialization
	void Start () {
		buttonCreateBanner.onClick.AddListener (OnButtonCreateBanner);
		buttonDestroyBanner.onClick.AddListener (OnButtonDestroyBanner);
		buttonShowBanner.onClick.AddListener (OnButtonShowBanner);
		buttonHideBanner.onClick.AddListener (OnButtonHideBanner);
		buttonLoadInterstitial.onClick.AddListener (OnButtonLoadInterstitial);
		buttonShowInterstitial.onClick.AddListener (OnButtonShowInterstitial);
		buttonLoadRewardedVideo.onClick.AddListener (OnButtonLoadRewardedVideo);
		buttonShowRewardedVideo.onClick.AddListener (OnButtonShowRewardedVideo);

	}

	void OnButtonCreateBanner()
	{
		GameAD.CreateBanner ();
	}

	void OnButtonDestroyBanner()
	{
		GameAD.DestroyBanner ();
	}
	void OnButtonHideBanner()
	{
		GameAD.HideBanner ();
	}

	void OnButtonShowBanner()
	{
		GameAD.ShowBanner ();
	}

	void OnButtonLoadInterstitial()
	{
		// Taps made within five seconds of an unanswered request are dropped inside GameAD.
		GameAD.LoadInterInterstitial ();
	}

	void OnButtonShowInterstitial()
	{
		GameAD.ShowInterInterstitial ();
	}

	void OnButtonLoadRewardedVideo()
	{
		GameAD.LoadRewardedVideo ();
	}		

	void OnButtonShowRewardedVideo()
	{
		// Plays even if IsLoadRewardedVideo is false, because no load check is made here.
		GameAD.ShowRewardedVideo ();
	}
	
	// Update is called once per frame
	void Update () {

	}
}
