/*
 * Creates NPCs from the NPC prefab that Resources.Load fetches in Awake, so this Awake has to run
 * before any SpawnNewNPC call. Despawned objects are destroyed rather than kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool : MonoBehaviour {

    private static List<PoolableObject> availableObjects = new List<PoolableObject>();
    private static GameObject NPCPrefab;

    private void Awake()
    {
        NPCPrefab = (GameObject)Resources.Load("NPC");
    }

    public static void Despawn (PoolableObject poolable)
    {
        Destroy(poolable.gameObject);
    }

    public static NPC SpawnNewNPC(NPC.NPCState newState, Vector3 newPosition)
    {

        GameObject newNPCObj = (GameObject)Instantiate(NPCPrefab);

        PoolableObject newNPC = newNPCObj.GetComponent<PoolableObject>();

        // If the prefab's component is not an NPC, the cast yields null and the Spawn call throws.
        NPC instantiatedNPC = newNPC as NPC;

        instantiatedNPC.Spawn(newState, newPosition);

        return instantiatedNPC;

    }//end SpawnNPC

}//end Pool
