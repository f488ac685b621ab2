/*
 * Shows a shot's elapsed flight time on a slider by copying each shot-bar event value into it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShotBar : MonoBehaviour {

    public Slider slider;

    private void Awake()
    {
        Observer.shotBarHandler += OnShotBar;
    }

    private void OnShotBar(float value)
    {
        slider.value = value;
    }//end OnShotBar

}//end ShotBar
