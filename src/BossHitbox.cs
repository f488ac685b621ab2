/*
 * Deactivates any trigger collider tagged Shot that enters and reports a boss hit through
 * Observer.
 */
using UnityEngine;

public class BossHitbox : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Shot")
        {
            other.gameObject.SetActive(false);
            Observer.OnBossHit();
        }
    }
}
