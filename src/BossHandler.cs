/*
 * Runs the boss from Observer events: it rises in over 12 seconds, then on ready bobs vertically,
 * tints red and grows as each shot charges, firing a grump shot every 5 seconds until hits drain
 * its health. Position and shot scale live in fields that the coroutines write and FixedUpdate
 * applies each physics step, scaled by camera zoom. On death it fades to white, leaves downward
 * over 4 seconds and then raises the cleanup event.
 */
using UnityEngine;
using System.Collections;

public class BossHandler : MonoBehaviour
{

    //boundaries
    float yBoundaryPosition = 1.5f;
    float yOffscreenPosition = -2.65f;
    float xPosition = 2.6f;

    public float currentPositionY = 2.65f;
    float scale = 4f;
    float bossShotScale = 1;

    bool bossLoop = false;

    public GameObject bossObject;
    public int baseHealth = 3;                         //How many hits against the boss before he is defeated, not unchangable
    private int health = 3;
    private Color originalColor;                    //To save the original boss color
    bool hurt = false;
    float hurtTimer = 0f;
    float hurtTime = 0.5f;

    private SpriteRenderer mainRenderer;
    private Color hurtStartColor;


    public Animator bossAnimator;

    void Awake()
    {
        Observer.bossApproachesHandler += BossApproaches;
        Observer.bossReadyHandler += BossReady;
        Observer.bossDeadHandler += BossDead;
        Observer.bossCleanupHandler += BossCleanup;
        Observer.bossHitHandler += BossHit;
    }

    void Start()
    {
        mainRenderer = GetComponentInChildren<SpriteRenderer>(true);
        originalColor = mainRenderer.color;                 //Get the color of the boss when he spawns
    }

    void FixedUpdate()
    {
        // Zoom factor relative to the smallest camera size; e.g. orthographic size 3 with minSize
        // 2 gives 1.5, placing the boss at x 3.9 and sizing it 6 times bossShotScale.
        float scale = Camera.main.orthographicSize / GlobalVariables.minSize;
        bossObject.transform.localPosition = new Vector3(xPosition * scale, currentPositionY * scale, 0);
        bossObject.transform.localScale = new Vector3(this.scale * scale * bossShotScale, this.scale * scale * bossShotScale, this.scale * scale * bossShotScale);
    }

    void BossCleanup()
    {
        bossObject.gameObject.SetActive(false);
    }

    void BossApproaches()
    {
        bossObject.gameObject.SetActive(true);
        currentPositionY = yOffscreenPosition;
        StartCoroutine(BossMove(currentPositionY, 0f, 12f, false));

        bossAnimator.Play("bossAnimation");
    }

    IEnumerator BossMove(float originalPosition, float destinationPosition, float moveTime, bool endBoss)
    {
        float timer = 0;
        while (timer < moveTime)
        {
            timer += Time.deltaTime;

            // Lerp clamps its factor at 1, so the last frame lands exactly on the destination even
            // when timer overshoots moveTime.
            currentPositionY = Mathf.Lerp(originalPosition, destinationPosition, timer / moveTime);

            yield return null;
        }
        // Only the exit move ends the encounter; the entry move just stops.
        if (endBoss)
        {
            Observer.OnBossCleanup();
        }
        yield return null;
    }

    IEnumerator BossLoop()
    {
        float timer = 0;
        float cooldown = 5;

        // Once BossDead clears bossLoop, the loop runs on only until the hurt fade is done.
        while (bossLoop || hurt)
        {
            timer += Time.deltaTime;

            #region Damage
            if (!hurt)
            {
                // The red tint ramps over the 5-second shot cycle and drops back when the timer
                // resets.
                mainRenderer.color = Color.Lerp(originalColor, Color.red, timer / cooldown);
            }
            else
            {
                // The fade runs from the color captured at the killing hit to white over hurtTime,
                // 0.5 seconds, then clearing hurt ends the loop.
                mainRenderer.color = Color.Lerp(hurtStartColor, Color.white, hurtTimer / hurtTime);

                if (hurtTimer < hurtTime)
                {
                    hurtTimer += Time.deltaTime;

                    if (hurtTimer >= hurtTime)
                    {
                        hurt = false;
                        hurtTimer = 0f;
                    }
                }
            }
            #endregion
            // After death the frame only advances the fade, leaving the position to the exit move.
            if (!bossLoop) { yield return null; continue; }
            bossShotScale = Mathf.Lerp(1, 1.5f, timer / cooldown);

            if (timer >= cooldown)
            { // make shot appear on the boss.
                timer = 0;
                Observer.OnGrumpShot(bossObject.transform.position);
            }

            // PingPong over 3 minus 1.5 sweeps the boss between y -1.5 and 1.5, following global
            // time.
            currentPositionY = Mathf.PingPong(Time.time, yBoundaryPosition * 2) - yBoundaryPosition;

            yield return null;
        }
        yield return null;
    }

    void BossHit()
    {
        // Hits count only during the fight; e.g. baseHealth 3 dies on the third hit.
        if (bossLoop == true && health > 0)
        {
            health--;
            Observer.OnBossDamage(health);
            if (health <= 0)
            {
                hurt = true;
                hurtStartColor = mainRenderer.color;
                Observer.OnBossDead();

                bossAnimator.Play("bossAnimationDeath");
            }
        }
    }

    void BossReady()
    {
        health = baseHealth;
        currentPositionY = 0f;
        bossLoop = true;
        StartCoroutine(BossLoop());
    }

    void BossDead()
    {
        bossLoop = false;
        StartCoroutine(BossMove(currentPositionY, yOffscreenPosition, 4f, true));
    }
}
