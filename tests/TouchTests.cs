/*
 * Checks what happens when the player meets spectators of each state. Spectators are spawned
 * beside a player held still, 0.1 s is waited for contact, and the score text, states, animations
 * and screens are read back. Observer calls stand in for shots, and the last test also restarts
 * after game over.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = NPC.NPCState;

public class TouchTests
{
    // The player held above the crowd's rows, so only the spectators a test spawns meet it.
    static Vector3 BeginAboveCrowd()
    {
        Play.Begin();
        Play.Run("down 640 900", "wait 0.2");
        return Play.Player.transform.position;
    }

    static string Score { get { return Scene.ui.scoreText.text; } }

    [Fact]
    public void Cheering_NeutralAndStartupSpectatorsScoreFiveOnceEach()
    {
        Vector3 p = BeginAboveCrowd();
        NPC neutral = Play.Spawn(State.NEUTRAL, p.x + 0.3f, p.y);
        Play.Run("wait 0.1");
        Assert.Equal(State.CHEERS, neutral.myNPCState);
        Assert.Equal("Cheers", neutral.mainAnimator.state);
        Assert.Equal("score: 5", Score);

        // Moved back onto the player after cheering, the spectator is expected to add no score
        // again.
        Play.Run("wait 0.5");
        neutral.transform.position = p;
        Play.Run("wait 0.1");
        Assert.Equal("score: 5", Score);

        NPC startup = Play.Spawn(State.STARTUP, p.x + 0.3f, p.y);
        Play.Run("wait 0.1");
        Assert.Equal(State.CHEERS, startup.myNPCState);
        Assert.Equal("score: 10", Score);
    }

    [Fact]
    public void GrumpShot_TurnsACheeringSpectatorGrumpyAndTouchableAgain()
    {
        Vector3 p = BeginAboveCrowd();
        NPC npc = Play.Spawn(State.NEUTRAL, p.x + 0.3f, p.y);
        Play.Run("wait 0.6");
        Assert.Equal(State.CHEERS, npc.myNPCState);

        // The grump shot turns the spectator grumpy without ending the game; touching it
        // afterwards does end it.
        Observer.OnGrumpShot(npc.transform.position);
        Play.Run("wait 0.1");
        Assert.Equal(State.GRUMP, npc.myNPCState);
        Assert.Equal("Grump", npc.mainAnimator.state);
        Assert.True(Scene.ui.playScreen.activeSelf);

        npc.transform.position = p;
        Play.Run("wait 0.1");
        Assert.True(Scene.ui.gameOverScreen.activeSelf);
    }

    [Fact]
    public void Shot_ConvertsOnlyUntouchedSpectators()
    {
        Vector3 p = BeginAboveCrowd();
        NPC cheering = Play.Spawn(State.NEUTRAL, p.x + 0.3f, p.y);
        Play.Run("wait 0.1");
        // Moved onto the shot's path at x + 1.5, ahead of the neutral and grumpy spectators, so
        // the shot meets it first.
        cheering.transform.position = new Vector3(p.x + 1.5f, p.y, 0);
        NPC neutral = Play.Spawn(State.NEUTRAL, p.x + 2.2f, p.y);
        NPC grump = Play.Spawn(State.GRUMP, p.x + 2.9f, p.y);

        Observer.OnShot(new Vector3(p.x + 1, p.y, 0));
        Play.Run("wait 0.4");
        Assert.Equal(State.CHEERS, neutral.myNPCState);
        Assert.Equal(State.CHEERS, grump.myNPCState);
        // 15 is the first touch plus 5 each for the neutral and grumpy spectators; the one already
        // cheering adds nothing, and the game goes on.
        Assert.Equal("score: 15", Score);
        Assert.True(Scene.ui.playScreen.activeSelf);
    }

    [Fact]
    public void Bonus_ScoresAndItsSphereFollowsConvertsAndHidesWhenItIsGone()
    {
        string printed = Play.Printed(() =>
        {
            Vector3 p = BeginAboveCrowd();
            NPC bonus = Play.Spawn(State.BONUS, p.x + 0.3f, p.y);
            NPC neutral = Play.Spawn(State.NEUTRAL, p.x + 0.3f, p.y + 0.9f);
            NPC grump = Play.Spawn(State.GRUMP, p.x + 0.3f, p.y - 0.9f);
            Play.Run("wait 0.1");
            GameObject sphere = Scene.globals.bonusSphere;
            Assert.True(sphere.activeSelf);
            Assert.Equal(State.CHEERS, bonus.myNPCState);
            Assert.Equal(State.CHEERS, neutral.myNPCState);
            Assert.Equal(State.CHEERS, grump.myNPCState);
            // Three conversions at 5 each. The grumpy spectator near the bonus is converted rather
            // than ending the game.
            Assert.Equal("score: 15", Score);

            Play.Run("wait 0.5");
            Assert.True(Vector3.Distance(sphere.transform.position, bonus.transform.position) < 0.05f);
            // Once the bonus spectator is gone, its sphere is expected to hide within 0.1 s.
            bonus.Despawn();
            Play.Run("wait 0.1");
            Assert.False(sphere.activeSelf);
        });
        Assert.Contains("sound: bonus plays", printed);
    }

    [Fact]
    public void GameOver_ShowsFinalScoreAndAClickRestarts()
    {
        string printed = Play.Printed(() =>
        {
            Vector3 p = BeginAboveCrowd();
            Play.Spawn(State.NEUTRAL, p.x + 0.3f, p.y);
            Play.Run("wait 0.1");
            Play.Spawn(State.GRUMP, p.x + 0.3f, p.y);
            Play.Run("wait 0.1");
            Assert.True(Scene.ui.gameOverScreen.activeSelf);
            Assert.False(Scene.ui.playScreen.activeSelf);
            Assert.Equal("final score: 5", Scene.ui.finalScoreText.text);
            Assert.False(Play.Player.activeSelf);
            Play.Run("wait 1");
            // Taking rows to start at x 4.5 and scroll 1.8 units a second, anything right of 2.8
            // would have spawned after game over; none may.
            Assert.DoesNotContain(Play.Crowd(), n => n.transform.position.x > 4.5f - 1.8f + 0.1f);

            UIManager old = Scene.ui;
            // The button has been held since BeginAboveCrowd, so it is released before the restart
            // click.
            Play.Run("up", "click", "wait 0.1");
            // The old UIManager is expected to be destroyed by the restart, so a new scene was
            // built.
            Assert.True(old == null);
            Assert.True(Scene.ui.titleScreen.activeSelf);

            Play.Run("click", "click", "down 640 900", "wait 0.5");
            Assert.True(Scene.ui.playScreen.activeSelf);
            Assert.Equal("score: 0", Score);
            p = Play.Player.transform.position;
            Play.Spawn(State.NEUTRAL, p.x + 0.3f, p.y);
            Play.Run("wait 0.1");
            Assert.Equal("score: 5", Score);
        });
        Assert.Contains("sound: grump plays", printed);
        Assert.Contains("Reset!\nsound: startMenu plays", printed.Replace("\r", ""));
    }
}
