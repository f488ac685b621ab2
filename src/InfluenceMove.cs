/*
 * While the game runs and the left button is held, pulls this collider's object toward the cursor.
 */
using UnityEngine;

public class InfluenceMove : MonoBehaviour {

    CircleCollider2D c;
    private Vector3 screenPoint;
    private Vector3 offset;
    
    // Use this for initialization
    void Start()
    {
        c = GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalVariables.paused) { return; }
        if (Input.GetMouseButton(0) == true)
        {
            if (c.transform.position.x < 50)
            {
                screenPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Zero z keeps the object on the game plane instead of the camera's depth.
                Vector3 curscreenPoint = new Vector3(screenPoint.x, screenPoint.y, 0);
                // Halves the gap each frame; e.g. 4 units away becomes 2, then 1.
                c.transform.position = Vector3.Lerp(c.transform.position, curscreenPoint, 0.5f);
            }
        }
    }
}
