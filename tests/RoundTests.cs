/*
 * Plays whole rounds through the host's commands and checks car behaviour: driving and steering,
 * AI goal choice, bumping, falling into the water, and how a round ends in a win or a loss. Cars
 * are moved by setting positions and velocities directly, and Run.Wait advances the engine so the
 * game's own updates react.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void PlayerDrivesForwardAtTopSpeedAndTurnsWithTheJoystick()
    {
        Run.Boot();
        Run.Play();
        Unit player = Run.Game.player;
        // Only the horizontal part of the velocity is compared, so the effect of gravity on y does
        // not matter.
        Assert.Equal(player.transform.forward * player.maxSpeed, player.myRigibody.velocity - new Vector3(0, player.myRigibody.velocity.y, 0));
        // A tenth of a second of full left stick turns the player to face -x, so its velocity's x
        // becomes -maxSpeed.
        Host.Command("axis -1 0");
        Run.Wait(0.1f);
        Host.Command("axis 0 0");
        Assert.Equal(-player.maxSpeed, player.myRigibody.velocity.x, 3);
    }

    [Fact]
    public void AICarsChaseOrRoamAndPickANewGoalOnArrivalOrAFailedPath()
    {
        Run.Boot();
        Run.Play();
        foreach (Unit ai in Run.Game.aiUnits) {
            NavAgent nav = ai.GetComponent<NavAgent>();
            // Each AI car either chases a target or heads for one of the level's navigation
            // points.
            Assert.True(nav.target != null || Run.Game.levelData.allNavPoints.Any(p => p.position.Equals(nav.targetPoint)));
            Assert.Equal(nav.steering, ai.steering);
            // Marking arrival makes the car pick a new goal within one step.
            nav.isReach = true;
            Run.Wait(0.02f);
            Assert.False(nav.isReach);
            // Lifting the car 3 units makes the path request fail; the error is cleared within a
            // second.
            ai.transform.position += new Vector3(0, 3, 0);
            nav.SetDestination(Vector3.zero);
            Assert.True(nav.isNavError);
            Run.Wait(1);
            Assert.False(nav.isNavError || nav.isReach);
        }
    }

    [Fact]
    public void CarsThatTouchPushEachOtherAwayTwiceAsHardFromBehind()
    {
        Run.Boot();
        Unit front = Run.Game.aiUnits[0], back = Run.Game.aiUnits[1];
        foreach (Unit u in new[] { front, back }) {
            u.Play();
            u.transform.rotation = Quaternion.identity;
        }
        (front.transform.position, back.transform.position) = (Vector3.zero, new Vector3(0, 0, -0.9f));
        back.myRigibody.velocity = new Vector3(0, 0, 4);
        Run.Wait(0.02f);
        // The front car is pushed to more than 7.5, about twice the back car's 4, while the back
        // car bounces backwards.
        Assert.True(front.myRigibody.velocity.z > 7.5f && back.myRigibody.velocity.z < 0);
        Assert.Equal((back, front), (front.lastHitUnit, back.lastHitUnit));
        Assert.Contains("plays perfectBump from its first frame", Run.Output);
        Assert.Contains("plays bumpCar from its first frame", Run.Output);
        Assert.False(front.limitSpeed);
        // The speed limit turns on only after a further 0.22 seconds.
        Run.Wait(0.22f);
        Assert.True(front.limitSpeed);
    }

    [Fact]
    public void ACarOffTheGroundFallsIntoTheWaterAndItsStrikerGainsIt()
    {
        Run.Boot();
        Unit player = Run.Game.player, ai = Run.Game.aiUnits[0];
        Assert.True(ai.HitTestOnMap());
        ai.lastHitUnit = player;
        // At x = 15 the car is off the ground, and the map test fails.
        ai.transform.position = new Vector3(15, 0, 0);
        Assert.False(ai.HitTestOnMap());
        Run.Wait(1.5f);
        Assert.False(ai.gameObject.activeSelf);
        // The striker, set as lastHitUnit, gains one kill, two energy, twice the mass and 1.4
        // times the scale.
        Assert.Equal((1, 2, 2f, 1.4f), (player.killCount, player.energyCount, player.myRigibody.mass, player.transform.localScale.x));
        Assert.Contains(Engine.Active<Transform>(), t => t.name == "FxSplash(Clone)");
        Assert.DoesNotContain(Engine.Active<UIUnit>(), t => t.target == ai.transform);
    }

    [Fact]
    public void WhenOnlyThePlayerIsLeftItWinsAndAfterTheLastLevelComesTheFirst()
    {
        // A win from saved level 14 wraps the level back to 0 and raises the league from 3 to 4.
        Run.Boot(prefs: "level=14\ncurrLeague=3");
        Run.Play();
        Unit player = Run.Game.player;
        foreach (Unit ai in Run.Game.aiUnits) Run.Drown(ai, player);
        Assert.Equal((0, 4), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("currLeague")));
        Assert.False(player.GetComponent<CarMovement>().enabled);
        Assert.Equal(Vector3.zero, player.myRigibody.velocity - new Vector3(0, player.myRigibody.velocity.y, 0));
        Assert.Contains("plays VictoryCrown", Run.Output);
        // Rank 1 for the winner, and one kill for each AI car drowned with the player as striker.
        Assert.Equal(("1", "4"), (Run.UI.uiGameEnd.textRank.text, Run.UI.uiGameEnd.textKill.text));
    }

    [Fact]
    public void WhenThePlayerFallsItLosesRankedByWhoFellFirst()
    {
        Run.Boot();
        Run.Play();
        Run.Drown(Run.Game.aiUnits[0], Run.Game.player);
        Run.Drown(Run.Game.player);
        Assert.True(Run.Game.isGameOver && !Run.Game.isPlayerWin);
        // Rank 4 with one kill: one AI car fell before the player did.
        Assert.Equal(("4", "1"), (Run.UI.uiGameEnd.textRank.text, Run.UI.uiGameEnd.textKill.text));
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void ContinueReloadsTheLevelWithFreshCars()
    {
        Run.Boot();
        Run.Play();
        Game old = Run.Game;
        Run.Drown(old.player);
        Host.Command("click Continue");
        Run.Wait(0.1f);
        // The old game compares equal to null once the reload replaces it.
        Assert.True(old == null && Run.Game != null);
        Assert.All(Run.Game.allUnit, u => Assert.True(u.gameObject.activeSelf && !u.GetComponent<CarMovement>().enabled));
        Assert.True(Run.UI.uiGameStart.gameObject.activeSelf && !Run.UI.uiGameEnd.gameObject.activeSelf);
    }
}
