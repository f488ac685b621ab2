/*
 * Emits columns of NPCs at a fixed x on a timer that shortens as the camera zooms out, alternating
 * between two staggered row patterns. While no boss is active it also counts time toward the next
 * boss. Each row rolls for a bonus or grump NPC, but only neutral ones appear while a boss is
 * active. Boss and end state come from Observer events subscribed in Awake, and a grump touch
 * stops all spawning.
 */
using UnityEngine;

public class NPCSpawner : MonoBehaviour {

    public float lineGap, spawnPosition, spawnInterval;
    public int stadiumRadius;
    private bool even = true;
    private float spawnTime = 0;
    /// <summary>
    /// Percent chances compared against Random.Range(0, 100), which yields 0-99: bonus is a 1%
    /// roll, and the 5% grump roll only happens when the bonus roll fails.
    /// </summary>
    private float grumpChance = 5;
    private float bonusChance = 1;
    private float count = 0;
    public bool boss = false;
    private bool end = false;
    public float bossInterval = 5.0f;
    public float bossTimer = 0;


	private void Awake(){

        Observer.bossApproachesHandler += ToggleBoss;
        Observer.bossCleanupHandler += ToggleBoss;
        Observer.grumpTouchedHandler += ToggleEnd;

	}//end Awake

    private void ToggleEnd(NPC npc)
    {
        end = true;
    }//end ToggleEnd

    /// <summary>
    /// Bound to both boss approach and boss cleanup, so each event flips boss; the two have to
    /// alternate for the flag to stay in step.
    /// </summary>
    private void ToggleBoss()
    {
        bossTimer = 0;
        boss = !boss;
    }//end ToggleBoss
	
	void FixedUpdate () {

        if (GlobalVariables.paused)
            return;

        if (end)
        {
            return;
        }//end if!

		spawnTime += Time.deltaTime;

        float scale = Camera.main.orthographicSize / GlobalVariables.minSize;

		// Dividing by scale shortens the wait when zoomed out: spawnInterval 2 at scale 2 gives a
		// column every second.
		if(spawnTime >= spawnInterval / scale){
			
			if(even){
				SpawnEvenLines();
			}else{
				SpawnOddLines();
			}//end else

			even = !even;

			spawnTime = 0;
						
		}//end if

		// Once bossTimer reaches bossInterval the approach event fires; ToggleBoss, subscribed to
		// it, sets boss and zeroes the timer, so it fires once per cycle.
		if (!boss)
        {
            bossTimer += Time.deltaTime;
			if(bossTimer >= bossInterval){
				Observer.OnBossApproaches();
			}
		}//end if


	}//end FixedUpdate

    void SpawnEvenLines(){
        // With stadiumRadius 3 this spawns rows -2, 0 and 2, and SpawnOddLines spawns rows -3, -1,
        // 1 and 3, so alternate columns interleave. The row index is also used as z.
        for (int y = -stadiumRadius+1; y < stadiumRadius; y += 2)
        {
            if (!boss && Random.Range(0, 100) < bonusChance)
            {
                Pool.SpawnNewNPC(NPC.NPCState.BONUS, new Vector3(spawnPosition, y * lineGap, y)).transform.SetParent(transform);
            }
            else if (!boss && Random.Range(0, 100) < grumpChance)
            {
                Pool.SpawnNewNPC(NPC.NPCState.GRUMP, new Vector3(spawnPosition, y * lineGap, y)).transform.SetParent(transform);
            }
            else
            {
                Pool.SpawnNewNPC(NPC.NPCState.NEUTRAL, new Vector3(spawnPosition, y * lineGap, y)).transform.SetParent(transform);
            }//end else
        }//end for
    }//end SpawnEvenLines

    void SpawnOddLines(){
        for (int y = -stadiumRadius; y < stadiumRadius+1; y += 2)
        {
            if (!boss && Random.Range(0, 100) < bonusChance)
            {
                Pool.SpawnNewNPC(NPC.NPCState.BONUS, new Vector3(spawnPosition, y * lineGap, y)).transform.SetParent(transform);
            }
            else if (!boss && Random.Range(0, 100) < grumpChance)
            {
                Pool.SpawnNewNPC(NPC.NPCState.GRUMP, new Vector3(spawnPosition, y * lineGap, y)).transform.SetParent(transform);
            }
            else
            {
                Pool.SpawnNewNPC(NPC.NPCState.NEUTRAL, new Vector3(spawnPosition, y * lineGap, y)).transform.SetParent(transform);
            }//end else
        }//end for
    }//end SpawnOddLines

}//end NPCSpawner
