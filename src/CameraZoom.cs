using UnityEngine;

public class CameraZoom : MonoBehaviour
{

    Camera c;
    float growth = 0.01f;

    // Use this for initialization
    void Start()
    { // retrieving main camera
        c = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Zoom stops while paused.
        if (GlobalVariables.paused) { return; }

        // Widens by 0.01 units per second and stays clamped to minSize and maxSize; from 2 to 4
        // takes about 200 seconds.
        c.orthographicSize = Mathf.Clamp(c.orthographicSize + growth * Time.deltaTime, GlobalVariables.minSize, GlobalVariables.maxSize);
    }
}
