/*
 * Base for spawned objects, holding their sprite, animator and rigidbody; Spawn activates the
 * object, and Despawn deactivates it and then hands it to Pool, which destroys it.
 */
using UnityEngine;

public class PoolableObject : MonoBehaviour {

    public SpriteRenderer mainSprite;
    public Animator mainAnimator;
    public Rigidbody2D mainRigidbody;

    public virtual void Spawn()
    {
        gameObject.SetActive(true);
    }

    public virtual void Despawn()
    {
        gameObject.SetActive(false);
        Pool.Despawn(this);
    }

}//end PoolableObject
