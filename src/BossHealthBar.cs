using UnityEngine;
using UnityEngine.UI;

/**
 * Simple script to control boss health bar un UI
 * */
public class BossHealthBar : MonoBehaviour
{
    public Slider mSlider;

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
        // Set to 3 to match the default baseHealth; damage then writes the remaining health
        // directly.
        mSlider.value = 3;
        mSlider.gameObject.SetActive(true);
    }

    void OnBossDamage(int health)
    {
        mSlider.value = health;
    }
}
