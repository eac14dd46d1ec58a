using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemyshooting : MonoBehaviour
{
    public GameObject prefab;
    public int timeDelay1 = 1;
    public int timeDelay2 = 2;
    public Animator ani;

    public int shoot = 1;
    public int shooting = 1;

    public Vector2 position;
    public Collider col;
    public bool Dead;
    public Vector3 pos;

    public virtual void Start()
    {
        ani = (Animator)GetComponent(typeof(Animator));
        // Bullets spawn 1 right and 1.6 up from the enemy's starting position, and this is not
        // updated if the enemy moves.
        position = new Vector2(transform.position.x + 1f, transform.position.y + 1.6f);
        col = transform.collider;
        // The start position is stored so Restart can undo the sinking after Jumped.
        pos = transform.position;

        StartCoroutine(Shoot());
    }

    public virtual void FixedUpdate()
    {
        if (Dead)
            transform.Translate(Vector3.down * Time.deltaTime * 15);
    }
    public virtual IEnumerator Shoot()
    {
        // shoot is only checked between cycles, so a running 3 s cycle finishes unless Restart
        // stops it.
        while (shoot == 1)
        {
            ani.SetBool("launch", true);
            Instantiate(prefab, position, Quaternion.identity);
            yield return new WaitForSeconds(timeDelay1);
            ani.SetBool("launch", false);
            yield return new WaitForSeconds(timeDelay2);
        }
        if (shoot == 0)
            yield break;
    }
    //Dies
    public virtual void Zapped(GameObject source)
    {
        shoot = 0;
        Debug.Log("i'm Hot!");
        col.enabled = false;
        ani.SetInteger("Death", 1);
    }

    public virtual void Jumped(GameObject source)
    {
        shoot = 0;
        Dead = true;
        col.enabled = false;
        ani.SetInteger("Death", 2);
    }

    public virtual void Restart(GameObject source)
    {
        // The guard skips enemies that are still shooting, and the loop of a killed enemy that is
        // still in its cycle is stopped, so a restart never adds a second firing loop.
        if (shoot == 0)
        {
            Dead = false;
            transform.position = pos;
            col.enabled = true;
            ani.SetInteger("Death", 0);
            shoot = 1;
            StopAllCoroutines();
            StartCoroutine(Shoot());
        }
    }
}
