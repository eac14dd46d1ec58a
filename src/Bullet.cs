/*
 * Moves a projectile at a fixed velocity. The velocity switches once the projectile hits anything
 * other than the player or is zapped, and a player it hits is told to die.
 */
using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour
{
    public Vector2 speed = new Vector2(15, 0);
    public Vector2 direction = new Vector2(-1, 0);
    public Vector2 ospeed = new Vector2(15, 15);
    public Vector2 odirection = new Vector2(1, 2);
    public Vector2 movement;
    public Vector2 movement2;
    
    public virtual void Start()
    {
        Destroy(gameObject, 20);

        // Each axis is multiplied on its own: (15·-1, 0·0) gives (-15, 0), and movement2 below
        // gives (15·1, 15·2) = (15, 30).
        movement = new Vector2(
          speed.x * direction.x,
          speed.y * direction.y);

        movement2 = new Vector2(
          ospeed.x * odirection.x,
          ospeed.y * odirection.y);
    }

    public virtual void FixedUpdate()
    {
        rigidbody.velocity = movement;
    }

    public virtual void OnCollisionEnter(Collision hit)
    {
        if (hit.gameObject.tag != "Player") movement = movement2;
        else hit.gameObject.SendMessage("Death", gameObject, SendMessageOptions.DontRequireReceiver);
    }
    public virtual void Zapped(GameObject source)
    {
        movement = movement2;
    }
}
