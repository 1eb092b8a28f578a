/*
 * Checks how the game starts: which level scene a saved level loads, how the start screen shows
 * the league, and what Play switches on, including the AI cars' name tags that follow their cars
 * on screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheSavedLevelWithItsCarsCameraAndStartScreen()
    {
        Run.Boot(prefs: "level=2");
        Game game = Run.Game;
        // Saved level 2 opens scene 3; after AddLevel saves the next level, a new boot with the
        // saved file opens scene 4.
        Assert.Equal(3, Engine.activeScene);
        Assert.True(game.allUnit[0].isPlayer);
        Assert.Equal(game.levelData.aiSpawnPoints.childCount, game.allUnit.Count(u => !u.isPlayer));
        // The camera follows the player 10 units up and 10 units back.
        Assert.Equal(game.player.transform.position + new Vector3(0, 10, -10), game.playerCamera.transform.position);
        Assert.True(Run.UI.uiGameStart.gameObject.activeSelf);
        App.AddLevel();
        Run.Boot(prefs: System.IO.File.ReadAllText(Engine.PrefsFile));
        Assert.Equal(4, Engine.activeScene);
    }

    /// <summary>
    /// League 7 shows Silver 3 with medal sprite 1, and league 30 shows Master 5 with medal sprite
    /// 4.
    /// </summary>
    [Theory]
    [InlineData(7, "Silver 3", 1)]
    [InlineData(30, "Master 5", 4)]
    public void StartScreenShowsTheLeague(int league, string text, int medal)
    {
        Run.Boot(prefs: "currLeague=" + league);
        UIGameStart start = Run.UI.uiGameStart;
        Assert.Equal(text, start.textRanking.text);
        Assert.Same(start.spMedals[medal], start.imageMedal.sprite);
    }

    [Fact]
    public void PlayStartsEveryCarAndTheJoystickTurnsThePlayer()
    {
        Run.Boot();
        Run.Play();
        Assert.False(Run.UI.uiGameStart.gameObject.activeSelf);
        Assert.Equal("kill:0", Run.UI.uiGame.textKill.text);
        Assert.All(Run.Game.allUnit, u => Assert.True(u.GetComponent<CarMovement>().enabled && u.GetComponent<CarCollision>().enabled
            && (u.isPlayer ? u.GetComponent<PlayerControl>().enabled : u.GetComponent<CarAIControl>().enabled && u.GetComponent<NavAgent>().enabled)));
        Host.Command("axis 1 0");
        Run.Wait(0.1f);
        Host.Command("axis 0 0");
        Run.Wait(0.1f);
        // A tenth of a second of full right stick turns the player to face +x.
        Assert.Equal(1, Run.Game.player.transform.forward.x, 3);
    }

    [Fact]
    public void EachAICarHasANameTagOverItsPointOnTheScreen()
    {
        Run.Boot();
        Run.Play();
        Run.Wait(1);
        UIUnit[] tags = Engine.Active<UIUnit>().ToArray();
        Assert.Equal(Run.Game.aiUnits.Select(u => u.transform), tags.Select(t => t.target));
        foreach (UIUnit tag in tags) {
            Assert.NotEmpty(tag.textName.text);
            Assert.Contains(tag.imageFlag.sprite, tag.spFlags);
            Vector2 screen = RectTransformUtility.WorldToScreenPoint(Camera.main, tag.target.position);
            // Each tag sits at its car's screen point measured from the screen's middle (400,
            // 300), raised 80 pixels.
            Assert.Equal(new Vector3(screen.x - 400, screen.y - 300 + 80, 0), tag.transform.localPosition);
        }
    }

    [Fact]
    public void SkipInTheEditorKnocksOutEveryAICarForThePlayer()
    {
        Run.Boot(editor: true);
        Run.Play();
        Host.Command("click Skip");
        Run.Wait(0.1f);
        Assert.All(Run.Game.aiUnits, u => Assert.False(u.gameObject.activeSelf));
        Assert.True(Run.Game.isPlayerWin);
        // Starting without saved values, the win leaves level 1 and league 1, with rank 1 and four
        // kills.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("currLeague")));
        Assert.Equal(("1", "4"), (Run.UI.uiGameEnd.textRank.text, Run.UI.uiGameEnd.textKill.text));
    }
}
