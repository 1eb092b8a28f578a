/*
 * Each time the panel is enabled, it shows the player's league as a name, tier and medal. Play
 * hides this panel, shows the game panel, starts the game, logs a level-start event and begins
 * loading ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameStart : MonoBehaviour
{
	public UIGame uiGame;
	public Button buttonPlay;
	public Text textRanking;
	public Image imageMedal;
	public Sprite[] spMedals;

	private int currLeague;
	public string[] rankingNames = new string[] { "Copper", "Silver", "Gold", "Diamond", "Master" };

	// Use this for initialization
	void Start ()
	{
		buttonPlay.onClick.AddListener (ButtonPlay_OnClick);
	}

	void OnEnable()
	{
		int rank = App.app.game.GetPlayerCurrLeague ();

		// Five tiers per name: rank 7 gives index 1 and tier 3, "Silver 3"; rank 25 or more clamps
		// to "Master 5".
		int rankIndex = rank / 5;
		int rankNum = rank - rankIndex * 5 + 1;
		if (rankIndex > 4) {
			rankIndex = 4;
			rankNum = 5;
		}
		string rankName = rankingNames [rankIndex] + " " + rankNum;
		textRanking.text = rankName;

		imageMedal.sprite = spMedals [rankIndex];
	}

	void ButtonPlay_OnClick()
	{
		gameObject.SetActive (false);
		uiGame.gameObject.SetActive (true);
		App.app.game.Play ();
		GameAN.LogEvent (FBEvent.ON_LEVEL_START);

		GameAD.CreateBanner (null);//Start ADs Load
		GameAD.LoadRewardedVideo (null);
		GameAD.LoadInterInterstitial (null);
	}

}
