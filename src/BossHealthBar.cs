using UnityEngine;
using UnityEngine.UI;

/**
 * Simple script to control boss health bar un UI
 * */
public class BossHealthBar : MonoBehaviour
{
    public Slider mSlider;
    public BossHandler boss;

    void Awake()
    {
        Observer.bossReadyHandler += new Observer.BossReadyDelegate(OnBossReady);
        Observer.bossDamageHandler += new Observer.BossDamageDelegate(OnBossDamage);
        Observer.bossCleanupHandler += OnBossCleanup;
    }

    void OnBossCleanup()
    {
        mSlider.gameObject.SetActive(false);
    }

    void OnBossReady()
    {
        // Starts at the boss's baseHealth; damage then writes the remaining health directly.
        mSlider.value = boss.baseHealth;
        mSlider.gameObject.SetActive(true);
    }

    void OnBossDamage(int health)
    {
        mSlider.value = health;
    }
}
