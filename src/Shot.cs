/*
 * Moves a reusable projectile. OnShot, bound by the object's tag to the shot or grump-shot event,
 * places it at the fire position and restarts its timer. FixedUpdate then drives it along x at
 * shotSpeed times shotDirection and reports elapsed time to the shot bar. Once TTL, one second,
 * has passed, FixedUpdate hides it.
 */
using UnityEngine;

public class Shot : MonoBehaviour {

    public Rigidbody2D mainRigidBody;
    /// <summary>
    /// Starts above TTL so nothing moves until the first OnShot.
    /// </summary>
    private float timer = 5.0f;
    private float TTL = 1.0f;
    public float shotSpeed = 5f;
    public float shotDirection = 1f;
    public bool simulateShot = false;
    private bool shotSimulation = false;

    private void Awake()
    {
        if(tag == "Shot")
        {
            Observer.shotHandler += OnShot;
        }else if(tag == "GrumpShot")
        {
            Observer.grumpShotHandler += OnShot;
        }
    }//end Awake

    private void OnShot(Vector3 firePosition)
    {
        timer = 0f;
        mainRigidBody.velocity = Vector3.zero;
        transform.position = firePosition;
        gameObject.SetActive(true);
    }//end OnShot

    // Update is called once per frame
    private void Update()
    {
        // An inspector flip of simulateShot fires one test shot at (3, -1, 0), then the flag is
        // set back to match shotSimulation.
        if (simulateShot != shotSimulation)
        {
            simulateShot = shotSimulation;
            OnShot(new Vector3(3, -1f, 0));

        }//end if

    }//end Update

    void FixedUpdate()
    {

        if (timer < TTL)
        {

            mainRigidBody.velocity = new Vector3((shotSpeed * shotDirection), 0, 0);

            timer += Time.deltaTime;

            Observer.OnShotBar(timer);

            if (timer >= TTL)
            {

                gameObject.SetActive(false);
                mainRigidBody.velocity = Vector3.zero;
            }//end if

        }//end if

    }//end FixedUpdate

}//end Shot
