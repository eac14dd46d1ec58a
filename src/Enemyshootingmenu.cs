/*
 * Fires a prefab from a point above and ahead of the enemy on a repeating timer until it is zapped
 * or jumped on. Awake sets the spawn point, and the Start coroutine records the home position and
 * runs the firing loop. Restart puts the position, collider and animation back before relaunching
 * that loop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemyshootingmenu : MonoBehaviour
{
    public GameObject prefab;
    public int timeDelay1 = 1;
    public int timeDelay2 = 2;
    public Animator ani;

    public int shoot = 1;

    public Vector3 position;
    public Collider col;
    public bool Dead;
    public Vector3 pos;

    public virtual void Awake()
    {
        ani = (Animator)GetComponent(typeof(Animator));
        position = new Vector3(transform.position.x + 0.5f, transform.position.y + 0.9f, transform.position.z);
        col = transform.collider;
    }

    public virtual void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step, so a jumped enemy sinks at 15
        // units per second.
        if (Dead)
            transform.Translate(Vector3.down * Time.deltaTime * 15);
    }
    public virtual IEnumerator Start()
    {
        pos = transform.position;
        // shoot is only tested between cycles, so a kill during a cycle still lets its remaining
        // waits run out.
        while (shoot == 1)
        {
            ani.SetBool("launch", true);
            Instantiate(prefab, position, Quaternion.identity);
            yield return new WaitForSeconds(timeDelay1);
            ani.SetBool("launch", false);
            yield return new WaitForSeconds(timeDelay2);
        }
    }
    //Dies
    public virtual void Zapped(GameObject source)
    {
        Debug.Log("i'm Hot!");
        col.enabled = false;
        ani.SetInteger("Death", 1);
        shoot = 0;
    }

    public virtual void Jumped(GameObject source)
    {
        Dead = true;
        col.enabled = false;
        shoot = 0;
        ani.SetInteger("Death", 2);
    }

    public virtual void Restart(GameObject source)
    {
        Dead = false;
        transform.position = pos;
        shoot = 1;
        col.enabled = true;
        ani.SetInteger("Death", 0);
        // Restart stops the running firing loop and calls Start again to relaunch it.
        StopAllCoroutines();
        StartCoroutine(Start());
    }
}
