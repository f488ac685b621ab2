/*
 * Holds the static pause flag and camera size limits read by other scripts, shows or hides the
 * player on game start and game over, and gates player shots behind a recharge timer raised each
 * frame.
 */
using UnityEngine;

public class GlobalVariables : MonoBehaviour {

    public GameObject mPlayer;
    public GameObject bonusSphere;

    public static bool paused = true;
    public static float maxSize = 4;
    public static float minSize = 2;

    public float shotTimer = 0f;
    private float TTShoot = 5f;

    void Awake()
    {
        Observer.gameInitiatedHandler += new Observer.GameInitiatedDelegate(OnGameInitiated);
        Observer.gameOverHandler += new Observer.GameOverDelegate(OnGameOver);
        Observer.gameResetHandler += new Observer.GameResetDelegate(OnGameReset);
        Observer.mouseUpHandler += new Observer.MouseUpDelegate(OnMouseUp);
    }

    void OnGameInitiated()
    {
        mPlayer.SetActive(true);
        paused = false;
    }

    void OnGameOver()
    {
        mPlayer.SetActive(false);
    }

    void OnGameReset()
    {
        paused = true;
    }

    void OnMouseUp()
    {
        // A release fires only once the timer has reached TTShoot, 5 seconds, then restarts the
        // recharge.
        if (shotTimer >= TTShoot)
        {
            Observer.OnShot(mPlayer.transform.position);
            shotTimer = 0f;
        }
    }

	// Update is called once per frame
	void Update () {
        if (paused) { return; }
        // Charging happens only while unpaused and stops, along with shot bar events, once full.
        if (shotTimer < TTShoot)
        {
            shotTimer += Time.deltaTime;
            Observer.OnShotBar(shotTimer);
        }
	}
}
