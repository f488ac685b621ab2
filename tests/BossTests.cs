/*
 * Drives the scene through Play much as a player would. Start or Begin reach a screen, Run feeds
 * scripted lines (down, up, wait, set) to Commands, and Printed captures console output so that
 * "sound: name plays/stops" lines can be counted or put in order. Some tests raise Observer events
 * directly to reach boss phases without playing through them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = NPC.NPCState;

public class BossTests
{
    static GameObject Find(string name) { return Engine.SceneObjects.First(o => o.name == name); }

    [Fact]
    public void Shooting_FiresOnlyOnReleaseWithTheBarFullThenFliesRightForOneSecond()
    {
        string printed = Play.Printed(() =>
        {
            Play.Begin();
            // Holding for 2 s and then releasing is expected to fire nothing, so the shot stays at
            // x -100.
            Play.Run("down 640 900", "wait 2", "up", "wait 0.1");
            GameObject shot = Find("PlayerShot");
            Assert.Equal(-100f, shot.transform.position.x);

            Play.Run("down 640 900", "wait 3");
            Assert.Equal(5f, Scene.shotBar.slider.value, 1);
            Vector3 p = Play.Player.transform.position;
            NPC npc = Play.Spawn(State.NEUTRAL, p.x + 2.5f, p.y);
            Play.Run("up", "wait 0.5");
            Assert.True(shot.activeSelf);
            Assert.Equal(p.y, shot.transform.position.y, 3);
            Assert.InRange(shot.transform.position.x - p.x, 2.3f, 2.6f);
            Assert.Equal(State.CHEERS, npc.myNPCState);
            Assert.True(Scene.globals.shotTimer < 1);

            Play.Run("wait 0.6");
            Assert.False(shot.activeSelf);
        });
        // Splitting on the phrase gives one more piece than there are matches, so Length - 1
        // counts the shot sounds: exactly one.
        Assert.Equal(1, printed.Split("sound: shot plays").Length - 1);
    }

    // Empty stands (no row spawns), the player held level with the boss, released when the bar is full.
    [Fact]
    public void BossFight_ComesFightsTakesThreeHitsAndLeaves()
    {
        // Seeded with the starting health, so each later entry is a change; the end expects 3, 2,
        // 1, 0 with no repeats or skipped steps.
        var health = new List<float> { 3 };
        string printed = Play.Printed(() =>
        {
            Play.Start();
            Play.Run("set Spawner spawnInterval 1000", "wait 0.1", "click", "click", "down 320 360", "wait 5.5");
            GameObject boss = Scene.bossHandler.bossObject;
            Assert.True(boss.activeSelf);
            Assert.True(Scene.spawner.boss);
            Play.Run("wait 1");
            Assert.Equal("warningTextAnimation_Show", Scene.warning.anim.state);
            Play.Run("wait 12.4");
            Assert.False(Scene.bossHealth.mSlider.gameObject.activeSelf);
            Play.Run("wait 0.2");
            Assert.Equal(3f, Scene.bossHealth.mSlider.value);
            Assert.True(Scene.bossHealth.mSlider.gameObject.activeSelf);

            float swell = 1, green = 1;
            for (int frame = 0; frame < 1000 && boss.activeSelf; frame++)
            {
                // Maps the boss's world y to screen y, with 360 pixels for orthographicSize units:
                // a boss at y 1 with size 2 puts the mouse at 540.
                Input.mousePosition = new Vector3(320, 360 + boss.transform.position.y / Camera.main.orthographicSize * 360, 0);
                // Releases when the bar is full to fire, then presses again on the next frame so
                // the bar refills.
                if (Scene.globals.shotTimer >= 5) Input.SetButton(false);
                else if (!Input.GetMouseButton(0)) Input.SetButton(true);
                Engine.Frame();
                // Clamping to [swell, 2] keeps a running maximum, capped at 2, of the boss's width
                // over twice the camera size; the next line keeps a running minimum of its green.
                swell = Mathf.Clamp(boss.transform.localScale.x / (2 * Camera.main.orthographicSize), swell, 2);
                green = Mathf.Clamp(boss.GetComponent<SpriteRenderer>().color.g, 0, green);
                if (health.Last() != Scene.bossHealth.mSlider.value) health.Add(Scene.bossHealth.mSlider.value);
            }
            Assert.True(swell > 1.4f && green < 0.2f);
            Assert.True(Scene.ui.playScreen.activeSelf);
            Assert.False(boss.activeSelf);
            Assert.False(Scene.bossHealth.mSlider.gameObject.activeSelf);
            Assert.False(Scene.spawner.boss);
        });
        Assert.Equal(new float[] { 3, 2, 1, 0 }, health);
        string[] order = { "ingame stops", "bossApproaches plays", "bossTheme plays", "grumpShot plays", "shot plays",
            "bossHit plays", "explosions plays", "bossDead plays", "bossTheme stops", "ingame plays" };
        int at = 0;
        // Each search starts where the previous sound was found, so the sounds must print in this
        // order; the message names the one not found.
        foreach (string sound in order) Assert.True((at = printed.IndexOf("sound: " + sound, at)) >= 0, sound);
        Assert.Contains("sound: boo plays", printed);
    }

    [Fact]
    public void BossHits_CountOnlyDuringTheFightAndWhileHealthRemains()
    {
        var damage = new List<int>();
        Play.Begin();
        Observer.bossDamageHandler += damage.Add;
        Observer.OnBossHit();
        Observer.OnBossApproaches();
        Play.Run("wait 1");
        Observer.OnBossHit();
        Assert.Empty(damage);

        Observer.OnBossReady();
        for (int i = 0; i < 4; i++) Observer.OnBossHit();
        // After OnBossReady, four hits pass 2, 1, 0, and the hit at 0 passes nothing.
        Assert.Equal(new[] { 2, 1, 0 }, damage);
        Assert.Equal(0f, Scene.bossHealth.mSlider.value);
    }

    [Fact]
    public void BossMode_SpawnsOnlyNeutralSpectators()
    {
        Play.Begin();
        Play.Run("down 640 900");
        Observer.OnBossApproaches();
        for (int second = 0; second < 12; second++)
        {
            Play.Run("wait 1");
            // Placed objects named Spectator are skipped; only spawned ones must stay neutral,
            // checked each second for 12 s.
            Assert.All(Play.Crowd().Where(n => !n.gameObject.name.StartsWith("Spectator")), n => Assert.Equal(State.NEUTRAL, n.myNPCState));
        }
    }

    [Fact]
    public void FadeOut_LowersTheVolumeThenStopsTheSourceAndRestoresIt()
    {
        Play.Start();
        AudioSource music = Scene.audio.ingame;
        music.volume = 0.8f;
        string printed = Play.Printed(() =>
        {
            // Halfway through the 0.5 s fade, the volume is expected at half of 0.8. The stop
            // prints only between 0.45 and 0.55 s, and the volume is then back at 0.8.
            Scene.audio.StartCoroutine(Audioness.FadeOut(music, 0.5f));
            Play.Run("wait 0.25");
            Assert.Equal(0.4f, music.volume, 1);
            Assert.DoesNotContain("stops", Play.Printed(() => Play.Run("wait 0.2")));
            Play.Run("wait 0.1");
        });
        Assert.Contains("sound: ingame stops", printed);
        Assert.Equal(0.8f, music.volume);
    }

    [Fact]
    public void BossPatrol_MovesItsColliderBetweenItsBounds()
    {
        Play.Start();
        Transform patrol = Scene.patrol.bc.transform;
        // Seeded so that each bound is only met if some frame reaches it; last starts at 1.35, so
        // the collider must begin at the top.
        float last = 1.35f, low = 1.35f, high = -1.35f;
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Frame();
            float y = patrol.position.y;
            Assert.True(System.Math.Abs(y - last) <= 0.0251f);
            low = System.Math.Min(low, y);
            high = System.Math.Max(high, y);
            last = y;
        }
        Assert.Equal(-1.35f, low, 3);
        Assert.Equal(1.35f, high, 3);
    }

    [Fact]
    public void InspectorToggles_FireOneEventOneShotAndOneCheerFlash()
    {
        Play.Start();
        // The flag is expected to clear itself after firing the chosen event, so the event fires
        // once.
        Play.Run("wait 0.1", "set Observer eventTosimulate BOSSAPPROACHES", "set Observer simulateEvent true", "wait 0.1");
        Assert.True(Scene.bossHandler.bossObject.activeSelf);
        Assert.False(Find("Observer").GetComponent<Observer>().simulateEvent);

        Play.Run("set PlayerShot simulateShot true", "wait 0.1");
        Transform shot = Find("PlayerShot").transform;
        Assert.InRange(shot.position.x, 3.3f, 3.5f);
        Assert.Equal(-1f, shot.position.y);
        Assert.False(shot.GetComponent<Shot>().simulateShot);

        NPC spectator = Play.Placed("Spectator1");
        Play.Run("set Spectator1 simulateLerp true", "wait 0.1");
        // After 0.1 s the flash should be 40% of the way from neutral to cheering colour, compared
        // on green.
        Assert.Equal(Color.Lerp(NPC.neutralColor, NPC.cheersColor, 0.4f).g, spectator.mainSprite.color.g, 2);
    }
}
