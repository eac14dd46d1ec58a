/*
 * Toggles an obstacle between intact and zapped: Zapped turns off its collider and sets the
 * animator's zapped value to 1, and Restart undoes both.
 */
using UnityEngine;

[System.Serializable]
public class Barrell : MonoBehaviour
{
    public Animator ani;
    public Collider col;

    public virtual void Start()
    {
        ani = (Animator)GetComponent(typeof(Animator));
        col = transform.collider;
    }
    public virtual void Zapped(GameObject source)
    {
        col.enabled = false;
        ani.SetInteger("zapped", 1);
    }
    public virtual void Restart(GameObject source)
    {
        col.enabled = true;
        ani.SetInteger("zapped", 0);
    }
}
