/*
 * Walks the opening screens, steering, the scrolling crowd and the camera zoom through Play. Each
 * test starts from Play.Start or Begin, feeds scripted input lines, and then reads screens,
 * positions, scales and velocities.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Screens_GoFromTitleToTapToPlay()
    {
        string printed = Play.Printed(() =>
        {
            Play.Start();
            Play.Run("wait 0.1");
            Assert.True(Scene.ui.titleScreen.activeSelf);
            Assert.False(Scene.ui.tapScreen.activeSelf);

            // The first click leaves the title; the placed spectators are still neutral and fully
            // opaque, and the player stays hidden until the second click.
            Play.Run("click", "wait 0.5");
            Assert.False(Scene.ui.titleScreen.activeSelf);
            Assert.True(Scene.ui.tapScreen.activeSelf);
            Assert.Equal(NPC.NPCState.NEUTRAL, Play.Placed("Spectator3").myNPCState);
            Assert.Equal(1f, Play.Placed("Spectator3").mainSprite.color.a, 3);
            Assert.False(Play.Player.activeSelf);

            Play.Run("click", "wait 0.5");
            Assert.True(Scene.ui.playScreen.activeSelf);
            Assert.False(Scene.ui.tapScreen.activeSelf);
            Assert.True(Play.Player.activeSelf);
            Assert.False(GlobalVariables.paused);
            Assert.Equal("Cheers", Play.Placed("Spectator1").mainAnimator.state);
            Assert.Equal(NPC.cheersColor.g, Play.Placed("Spectator1").mainSprite.color.g, 3);
        });
        // The title theme must print before the "> wait 0.1" line, so it starts during Play.Start.
        // Carriage returns are dropped so Windows line endings still match.
        Assert.Contains("sound: titleTheme plays\n> wait 0.1", printed.Replace("\r", ""));
        Assert.True(printed.IndexOf("startMenu plays") < printed.IndexOf("ingame plays"));
        Assert.Contains("titleTheme stops", printed);
    }

    [Fact]
    public void Steering_PlayerFollowsTheMouseOnlyWhileHeld()
    {
        Play.Begin();
        Play.Run("down 320 360", "wait 0.5");
        Vector3 target = Camera.main.ScreenToWorldPoint(new Vector3(320, 360, 0));
        Assert.Equal(target.x, Play.Player.transform.position.x, 2);
        // Screen y 360 is expected to map to world y 0.
        Assert.Equal(0f, Play.Player.transform.position.y, 2);

        Play.Run("up", "move 1000 600", "wait 0.5");
        Assert.Equal(target.x, Play.Player.transform.position.x, 2);
    }

    [Fact]
    public void Crowd_SpawnsStaggeredRowsThatScrollLeftAndAreEaten()
    {
        Play.Begin();
        Play.Run("wait 0.7");
        var rows = Play.Crowd().Where(n => !n.gameObject.name.StartsWith("Spectator"))
            .GroupBy(n => System.Math.Round(n.transform.position.x, 1)).OrderByDescending(g => g.Key).ToList();
        Assert.True(rows.Count >= 2);
        var ys = rows.Select(r => string.Join(" ", r.Select(n => n.transform.position.y.ToString("0.0")).OrderBy(y => y))).ToList();
        Assert.Contains("-0.6 -1.8 0.6 1.8", ys);
        Assert.Contains("-1.2 0.0 1.2", ys);
        NPC first = rows.Last().First();
        Assert.True(first.mainRigidbody.velocity.x < 0);
        Assert.True(rows[0].Key > rows.Last().Key);

        Play.Run("wait 10");
        float eater = Engine.SceneObjects.First(o => o.tag == "NPCEater").transform.position.x;
        // The oldest row is expected to be destroyed by the eater within 10 s.
        Assert.True(first == null);
        Assert.All(Play.Crowd(), n => Assert.True(n.transform.position.x > eater));
    }

    [Fact]
    public void Zoom_WidensSlowlyAndEverythingScalesWithIt()
    {
        Play.Begin();
        Play.Run("down 640 900", "wait 5");
        float size = Camera.main.orthographicSize;
        Assert.Equal(2.05f, size, 3);
        // Scales are checked as a base value times size/2: at 2.05 the player is 0.5 × 1.025 =
        // 0.5125.
        Assert.Equal(0.5f * size / 2, Play.Player.transform.localScale.x, 3);
        Assert.Equal(0.225f * size / 2, Engine.SceneObjects.First(o => o.name == "Gradient").transform.localScale.x, 3);
        Assert.Equal(-1.8f * size / 2, Play.Crowd().First().mainRigidbody.velocity.x, 3);

        Camera.main.orthographicSize = 3.999f;
        Play.Run("wait 1");
        // Set just below 4, the size is expected to stop at exactly 4 a second later, with the
        // boss twice as wide.
        Assert.Equal(4f, Camera.main.orthographicSize);
        Assert.Equal(8f, Scene.bossHandler.bossObject.transform.localScale.x, 3);
        // Rows spawned within the last second, at twice the speed: at size 2 it would be 11 at most.
        Assert.True(Play.Crowd().Count(n => n.transform.position.x > 4.5f - 3.6f + 0.1f) >= 15);
    }
}
