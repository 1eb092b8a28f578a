using System.Linq;
using System.Text.RegularExpressions;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SdkTests
{
    /// <summary>
    /// Regex.Escape makes the text match literally, so quotes or dots in it need no care.
    /// </summary>
    static int Count(string text) => Regex.Matches(Run.Output, Regex.Escape(text)).Count;

    [Fact]
    public void GameADStartsTheSdkAndSendsOneRequestPerUnitAtATime()
    {
        Run.Boot();
        Assert.True(GameAD.IsReady());
        Assert.Contains("SDK initialized for YOUR_BANNER_AD_UNIT_ID", Run.Output);
        GameAD.CreateBanner();
        GameAD.HideBanner();
        GameAD.ShowBanner();
        GameAD.DestroyBanner();
        Assert.Contains("shown at BottomCenter\nMoPub: banner YOUR_BANNER_AD_UNIT_ID hidden\nMoPub: banner YOUR_BANNER_AD_UNIT_ID shown\nMoPub: banner YOUR_BANNER_AD_UNIT_ID destroyed", Run.Output);
        GameAD.LoadRewardedVideo();
        // A second load of the same unit while its request is pending sends nothing. After 0.02
        // seconds each unit may request once more, which gives two requests of each.
        GameAD.LoadRewardedVideo();
        GameAD.LoadInterInterstitial("other");
        Run.Wait(0.02f);
        GameAD.LoadRewardedVideo();
        GameAD.LoadInterInterstitial("other");
        Assert.Equal((2, 2), (Count("YOUR_REWARDED_VIDEO_AD_UNIT_ID requested"), Count("other requested")));
        Run.Wait(0.02f);
        Assert.True(GameAD.IsLoadRewardedVideo());
        GameAD.ShowRewardedVideo();
        // Showing the video uses it up, so it no longer counts as loaded.
        Assert.False(GameAD.IsLoadRewardedVideo());

        // Boot starts a fresh output, so only editor-mode requests are counted. The loads at 0 and
        // after 5 seconds request, but the one 0.2 seconds after that does not.
        Run.Boot(editor: true);
        GameAD.LoadRewardedVideo();
        Run.Wait(5);
        GameAD.LoadRewardedVideo();
        Run.Wait(0.2f);
        GameAD.LoadRewardedVideo();
        Assert.Equal(2, Count("requested"));
    }

    [Fact]
    public void EachButtonOfTheAdTestScreenMakesItsCall()
    {
        Run.Boot();
        GameADTest screen = new GameObject("GameADTest").AddComponent<GameADTest>();
        // Every Button field gets its own new button, in the order in which reflection returns the
        // fields.
        var fields = typeof(GameADTest).GetFields().Where(f => f.FieldType == typeof(Button)).ToList();
        fields.ForEach(f => f.SetValue(screen, new GameObject(f.Name).AddComponent<Button>()));
        Run.Wait(0.02f);
        // This index order presses the banner buttons so that the output reads shown, hidden, then
        // destroyed.
        foreach (int i in new[] { 0, 2, 3, 1, 4, 5, 6, 7 }) {
            ((Button)fields[i].GetValue(screen)).onClick.Invoke();
            Run.Wait(0.02f);
        }
        Assert.Contains("BottomCenter\nMoPub: banner YOUR_BANNER_AD_UNIT_ID shown\nMoPub: banner YOUR_BANNER_AD_UNIT_ID hidden\nMoPub: banner YOUR_BANNER_AD_UNIT_ID destroyed", Run.Output);
        Assert.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", Run.Output);
        Assert.Contains("rewarded video YOUR_REWARDED_VIDEO_AD_UNIT_ID shown", Run.Output);
    }

    [Fact]
    public void AfterALossTheRewardedVideoRevivesThePlayer()
    {
        Run.Boot();
        Run.Play();
        Run.Drown(Run.Game.player);
        UIGameEnd end = Run.UI.uiGameEnd;
        // The revive offer counts down once a second from 5.
        Assert.Equal("Revive (5)", end.buttonRevive.GetComponentInChildren<Text>().text);
        Run.Wait(1);
        Assert.Equal("Revive (4)", end.buttonRevive.GetComponentInChildren<Text>().text);
        // Pausing stops every AI car.
        Host.Command("click Pause");
        Assert.All(Run.Game.aiUnits, u => Assert.False(u.GetComponent<CarMovement>().enabled));
        Host.Command("click Revive");
        Assert.True(Run.UI.uiGame.gameObject.activeSelf && !end.gameObject.activeSelf);
        // The revived player is set back at (0, 1, 0) and can drive again.
        Assert.Equal(new Vector3(0, 1, 0), Run.Game.player.transform.position);
        Assert.True(Run.Game.player.GetComponent<CarMovement>().enabled);
    }

    [Fact]
    public void InTheEditorTheRewardComesThreeSecondsAfterReviveAndTheOfferEnds()
    {
        Run.Boot(editor: true);
        Run.Play();
        Run.Drown(Run.Game.player);
        Host.Command("click Revive");
        // In the editor the reward arrives three seconds after Revive: it has not come at 2.9
        // seconds, but it has by 3.1.
        Run.Wait(2.9f);
        Assert.False(Run.Game.player.gameObject.activeSelf);
        Run.Wait(0.2f);
        Assert.True(Run.Game.player.gameObject.activeSelf);
        Run.Drown(Run.Game.player);
        Run.Wait(5);
        // After the second fall and five more seconds, the revive button is gone.
        Assert.False(Run.UI.uiGameEnd.buttonRevive.gameObject.activeSelf);
    }

    [Fact]
    public void ContinueDestroysTheBannerAndSometimesShowsAnInterstitial()
    {
        Run.Boot();
        for (int i = 0; i < 40; i++) {
            Run.Play();
            Run.UI.uiGameEnd.RePlay();
            Run.Wait(0.1f);
        }
        Assert.Equal(40, Count("banner YOUR_BANNER_AD_UNIT_ID destroyed"));
        // The interstitial shows only on some rounds, and the bounds allow its count out of 40 to
        // vary.
        Assert.InRange(Count("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown"), 3, 24);
    }

    [Fact]
    public void GameANStartsTheAnalyticsAndLogsTheGame()
    {
        Run.Boot();
        Assert.True(GameAN.IsReady());
        Assert.Contains("Umeng: started, app key YOUR_UMENG_IOS_APP_KEY, channel Android\nUmeng: log off\nFacebook: initialized\nFacebook: app activated\nFacebook: event ON_GAME_START 1", Run.Output);
        Run.Play();
        Assert.Contains("Facebook: event ON_LEVEL_START 1", Run.Output);
        float shown = 1;
        // shown starts at 1, so reading 0 proves the callback ran while the game was paused; the
        // time scale is back at 1 afterwards.
        FB.Canvas.Pay("coins", "purchaseitem", 1, null, null, null, null, null, r => shown = Time.timeScale);
        Assert.Equal((0, 1), (shown, Time.timeScale));
    }

    [Fact]
    public void SdkNetStaysActivatesItsChildrenAndLoadsItsLevelOnceReady()
    {
        Run.Boot();
        SDKNet first = Object.FindObjectOfType<SDKNet>();
        Assert.True(first.transform.GetChild(1).gameObject.activeSelf);
        SDKNet second = new GameObject("SDKNet").AddComponent<SDKNet>();
        Run.Wait(0.02f);
        // A second SDKNet destroys itself while the first one stays.
        Assert.True(second == null && first != null);

        Engine.Reset();
        Scenes.Register();
        // Clearing the private ready flag by reflection keeps the SDKs from becoming ready, so
        // after 2 seconds the level load gives up with a timeout error.
        typeof(GameAN).GetField("isReadyFaceBook", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        new GameObject("SDKNet").AddComponent<SDKNet>().levelName = "level2";
        Run.Wait(2.1f);
        Assert.Contains("Error: SDK Ready TimeOut", Run.Output);
        Assert.Equal(0, Engine.activeScene);

        Engine.Reset();
        Scenes.Register();
        var net = new GameObject("SDKNet");
        net.SetActive(false);
        new GameObject("GameAN").AddComponent<GameAN>().transform.SetParent(net.transform, false);
        // Both the SDKNet object and its GameAN child start inactive; activating the parent must
        // switch the child on and load level2.
        net.transform.GetChild(0).gameObject.SetActive(false);
        net.AddComponent<SDKNet>().levelName = "level2";
        net.SetActive(true);
        Run.Wait(0.1f);
        Assert.Equal(2, Engine.activeScene);
        Assert.True(net != null && net.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void UmengExampleButtonsLogTheLevel()
    {
        Run.Boot();
        new GameObject("Example").AddComponent<Example>();
        Run.Wait(0.02f);
        // Each click reaches the next frame's OnGUI, so a wait follows every click.
        Engine.Click(200, 150);
        Run.Wait(0.02f);
        Engine.Click(200, 350);
        Run.Wait(0.02f);
        Assert.Contains("Umeng: level your level name started\nUmeng: level your level name finished", Run.Output);
    }

    [Fact]
    public void PayExampleSendsTheTypedProductAndShowsTheUnpaidResult()
    {
        Run.Boot();
        new GameObject("Pay").AddComponent<Facebook.Unity.Example.Pay>();
        Run.Wait(0.02f);
        // GUILayout rows are 30 pixels high, so y = 45 falls in the second row and y = 75 in the
        // third. The first click focuses the text field, which then receives the typed product.
        Engine.Click(10, 45);
        Engine.Type("coins");
        Run.Wait(0.02f);
        Engine.Click(10, 75);
        Run.Wait(0.02f);
        Assert.Contains("Result: {\"product\":\"coins\",\"quantity\":1,\"status\":\"unpaid\"}", Run.Output);
    }
}
