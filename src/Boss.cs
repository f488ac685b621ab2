/*
 * Moves the collider's object up and down at x 3 between y 1.35 and -1.35, 0.025 units per frame,
 * switching its target whenever it reaches either end.
 */
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour
{
    public BoxCollider2D bc;

    private Vector3 start_position = new Vector3(0, -3, -5);
    private Vector3 stop_pos1 = new Vector3(3, 1, -5);
    private Vector3 stop_pos2 = new Vector3(3, -1, -5);
    private Vector3 max = new Vector3(3, 1.35f, -5);
    private Vector3 min = new Vector3(3, -1.35f, -5);
    private Vector3 target;
    private float time;

	// Use this for initialization
    void Start()
    {
        bc.transform.position = max;
        time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        float timer = Time.time;
        if (timer - time >= 5 || bc.transform.position.y == stop_pos1.y || bc.transform.position.y == stop_pos2.y)
        {
            StartCoroutine(stop());
            time = Time.time;
        }
        checkBounds();
        // Covering the 2.7 units between ends at 0.025 per frame takes 108 frames per leg.
        bc.transform.position = Vector3.MoveTowards(bc.transform.position, target, 0.025f);
	}

    IEnumerator stop()
    {
        yield return new WaitForSeconds(3);
    }

    void checkBounds()
    {
        // Vector3 equality in Unity tolerates tiny differences, and MoveTowards lands exactly on
        // the target within one step, so these checks fire at the ends; starting at max, the first
        // frame targets min.
        if(bc.transform.position == min)
        {
            target = max;
        }
        if(bc.transform.position == max)
        {
            target = min;
        }
    }

    void ShootDown()
    {
    }

    void ShootUp()
    {
    }
}
