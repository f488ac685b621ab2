/*
 * Keeps a despawn trigger parked just left of the camera view: its x is the camera's left edge,
 * minus half its own width, minus 4 units. For example, camera x 0, half-width 5 and scale 2 give
 * x = -10.
 */
using UnityEngine;

public class NPCEater : MonoBehaviour {

    private Camera main;
    private static float baseDistanceAway = 4f;

    private void Awake()
    {
        main = Camera.main;
    }//end Awake

    void Update () {

        Vector3 camPos = main.transform.position;
        float camWidth = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0.0f, 0.0f)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0.0f))) * 0.5f;

        transform.position = new Vector3(camPos.x - camWidth - transform.localScale.x * 0.5f - baseDistanceAway, camPos.y,0);

	}//end Update

}//end NPCEater
