/*
 * Shows the bonus object on the NPC that touched a bonus and keeps it on that NPC's position each
 * physics step, hiding itself once no NPC is tracked.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{

    private NPC npcTracking;

    void Awake()
    {
        Observer.bonusTouchedHandler += new Observer.BonusTouchedDelegate(OnBonusTouched);
    }

    void FixedUpdate()
    {
        if (npcTracking != null)
        { // this bonus has trigger npc -> track where the npc is at.
            transform.position = npcTracking.transform.position;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }


    void OnBonusTouched(NPC npc)
    {
        npcTracking = npc;
        transform.position = npcTracking.transform.position;
        gameObject.SetActive(true);
    }

}
