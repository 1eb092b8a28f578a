/*
 * End-of-match panel showing rank and kills, with continue, revive and pause buttons. After a loss
 * a five-second revive button appears when GameAD.IsLoadRewardedVideo returns true. The ad SDK's
 * shown, reward and closed events then pause the game, revive the player or reload the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UIGameEnd : MonoBehaviour
{
    public Button buttonContinue;
    public Button buttonRevive;
    public Button buttonPause;
    public Text textRank;
    public Text textKill;
    public Text textKillBy;

    void Start()
    {
        buttonRevive.onClick.AddListener(ButtonRevive_OnClick);
        buttonContinue.onClick.AddListener(ButtonContinue_OnClick);
        buttonPause.onClick.AddListener(ButtonPause_OnClick);
        
        //Show Video
        MoPubManager.OnRewardedVideoShownEvent += MoPubManager_OnRewardedVideoShownEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent += MoPubManager_OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoClosedEvent += MoPubManager_OnRewardedVideoClosedEvent;
    }

    void OnEnable()
    {
        textRank.text = App.app.game.GetPlayerRank().ToString();
        textKill.text = App.app.game.GetPlayerKill().ToString();
        // Stops a countdown left from an earlier showing before the revive button is hidden and
        // maybe restarted.
        StopAllCoroutines();
        buttonRevive.gameObject.SetActive(false);
        if (IsCanShowRewarded()) {
            StartCoroutine(WaitReviveButton());
        }
    }

    bool IsCanShowRewarded()
    {
        // Every ad callback checks this, so events that arrive after a win, before the match ends
        // or while the panel is hidden do nothing.
        return gameObject.activeSelf && App.app.game.isGameOver && !App.app.game.isPlayerWin;
    }

    //广告视频被关闭了
    void MoPubManager_OnRewardedVideoClosedEvent(string obj)
    {
        if (IsCanShowRewarded()) {
            // If the reward handler has already hidden the panel, this does nothing; otherwise
            // closing the video reloads the level.
            RePlay();
        }
    }

    void MoPubManager_OnRewardedVideoShownEvent(string obj)
    {
        if (IsCanShowRewarded()) {
            App.app.game.Pause();
        }
    }

    void MoPubManager_OnRewardedVideoReceivedRewardEvent(string arg1, string arg2, float arg3)
    {
        if (IsCanShowRewarded()) {
            gameObject.SetActive(false);
            App.app.ui.uiGame.gameObject.SetActive(true);
            App.app.game.Revive();
        }
    }

    //======================================

    void ButtonContinue_OnClick()
    {
        RePlay();
    }

    void ButtonRevive_OnClick()
    {
        GameAD.ShowRewardedVideo(null);
        if (Application.isEditor) {
            // In the editor the reward handler is called directly after 3 seconds with null
            // arguments.
            StartCoroutine(WaitRewardedVideoEnd());
        }
    }

    void ButtonPause_OnClick()
    {
        App.app.game.Pause();
    }


    public void RePlay()
    {
        gameObject.SetActive(false);
        App.LoadLevel();
        GameAD.DestroyBanner(null);
        // Range(1, 101) gives 1 to 100, so values 1 to 30 give a 30 percent chance.
        int r = Random.Range(1, 101);
        if (r <= 30) {
            GameAD.ShowInterInterstitial(null);
        }
    }

    IEnumerator WaitRewardedVideoEnd()
    {
        Debug.Log("RewardeVideo... ");
        yield return new WaitForSeconds(3);
        MoPubManager_OnRewardedVideoReceivedRewardEvent(null,null,0);
    }

    IEnumerator WaitReviveButton()
    {
        if (!GameAD.IsLoadRewardedVideo(null)) {
            yield break;
        }

        buttonRevive.gameObject.SetActive(true);
        // The label counts 5, 4, 3, 2, 1 at one-second steps, then the button hides.
        int timeCount = 5;
        for (int i = 0; i < timeCount; i++) {
            int leftCount = timeCount - i;
            string buttonText = string.Format("Revive ({0})", leftCount);
            buttonRevive.GetComponentInChildren<Text>().text = buttonText;
            yield return new WaitForSeconds(1);
        }
        buttonRevive.GetComponentInChildren<Text>().text = "Revive";
        buttonRevive.gameObject.SetActive(false);
    }

}
