/*
 * Plays the game's music and sound effects in response to Observer events, subscribing every
 * handler in Awake. Music changes use static coroutines that ramp a source's volume to zero, stop
 * it and restore its volume, sometimes starting another source afterward. The boss-approach path
 * also paces the boss fight: after the in-game music fades it starts the warning animation and, 13
 * seconds later, raises OnBossReady, which starts the boss theme here and the fight in other
 * listeners.
 */
using UnityEngine;
using System.Collections;

public class Audioness : MonoBehaviour {

    public AudioSource grump;
    public AudioSource ingame;
    public AudioSource startMenu;
    public AudioSource titleTheme;

    public AudioSource shot;
    public AudioSource bonus;
    public AudioSource bossApproaches;
    public AudioSource explosions;
    public AudioSource bossTheme;

    public AudioSource grumpShot;
    public AudioSource boo;
    public AudioSource bossHit;
    public AudioSource bossDead;

    // Use this for initialization
    void Awake()
    {
        Observer.gameTitleExitedHandler += GameTitleExited;
        Observer.grumpTouchedHandler += Grump;
        Observer.gameInitiatedHandler += StartMenu;
        Observer.gameResetHandler += GameReset;
        Observer.bonusTouchedHandler += Bonus;
        Observer.bossApproachesHandler += BossApproaches;
        Observer.bossReadyHandler += BossReady;
        Observer.bossDeadHandler += BossDead;
        Observer.bossCleanupHandler += BossCleanup;
        Observer.shotHandler += Shot;
        Observer.grumpShotHandler += GrumpShot;
        Observer.bossDamageHandler += BossDamage;
    }

    void BossDamage(int health)
    {
        bossHit.Play();
    }

    void GrumpShot(Vector3 position)
    {
        grumpShot.Play();
        // Random.Range with ints excludes its upper bound, giving 0 to 99, so the boo plays half
        // the time.
        if (Random.Range(0, 100) < 50)
        {
            boo.Play();
        }
    }
    
    void Shot(Vector3 position)
    {
        shot.Play();
    }

    public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
    {
        float startVolume = audioSource.volume;

        while (audioSource.volume > 0)
        {
            // Removing a fixed share of the starting volume each frame makes the fade linear over
            // about FadeTime seconds; e.g. volume 0.8, FadeTime 1 at 50 fps drops 0.016 per frame
            // and hits zero after 50 frames.
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        audioSource.Stop();
        // Restoring the volume after Stop lets the source play again at its old level.
        audioSource.volume = startVolume;
    }

    public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime, AudioSource audioSourceToPlay, bool bossApproaches)
    {
        float startVolume = audioSource.volume;

        while (audioSource.volume > 0)
        {
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        audioSource.Stop();
        audioSource.volume = startVolume;
        audioSourceToPlay.Play();

        if (bossApproaches)
        {
            Observer.OnWarningAnimation();
            // The wait starts after the one-second fade, so ready fires about 14 seconds after the
            // approach event, once BossHandler's 12-second entry move has finished.
            yield return new WaitForSeconds(13f);
            Observer.OnBossReady();
        }
        yield return null;
    }

    public static IEnumerator DelayStart(AudioSource audioSourceToStart, float DelayTime)
    {
        float timer = 0;

        while (timer < DelayTime)
        {
            timer += Time.deltaTime;

            yield return null;
        }

        audioSourceToStart.Play();

    }

    void BossReady()
    {
        bossTheme.Play();
    }

    void BossDead()
    {
        StartCoroutine(FadeOut(bossTheme, 1f));
        explosions.Play();
        bossDead.Play();
    }

    void BossCleanup()
    {
        ingame.Play();
    }

    void BossApproaches()
    {
        // The fourth argument reuses the AudioSource as a bool through Unity's object conversion,
        // so the warning and ready steps run whenever that source is assigned.
        StartCoroutine(FadeOut(ingame, 1f, bossApproaches, bossApproaches));
    }

    void Grump(NPC npc)
    {
        grump.Play();
        StartCoroutine(FadeOut(ingame, 1f));
    }

    void StartMenu()
    {
        ingame.Play();
    }


    void GameTitleExited()
    {
        StartCoroutine(FadeOut(titleTheme, 1f));
        startMenu.Play();
    }

    void GameReset()
    {
        startMenu.Play();
    }

    void Bonus(NPC npc)
    {
        bonus.Play();
    }
}
