using UnityEngine;

public class GradientScaler : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Half of 0.45, scaled by zoom: orthographicSize 4 with minSize 2 gives 0.45.
        float scale = (.45f / 2) * Camera.main.orthographicSize / GlobalVariables.minSize;
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
