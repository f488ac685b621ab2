using UnityEngine;

public class Scaler : MonoBehaviour {

    /// <summary>
    /// Shadows GlobalVariables.minSize; this is the object's scale at base zoom.
    /// </summary>
    private float minSize = 0.5f;

    // Update is called once per frame
    void Update()
    {
        if (GlobalVariables.paused)
            return;

        float scale = Camera.main.orthographicSize / GlobalVariables.minSize;
        // e.g. zoom ratio 2 gives a uniform scale of 1.
        float finalValue = scale * minSize;
        transform.localScale = new Vector3(finalValue, finalValue, finalValue);
    }

}//end Scaler 
