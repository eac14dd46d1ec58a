/*
 * Answers the Zapped, Jumped and Restart messages by switching the root collider and the "Nail -
 * low" collider and setting the Animator "Death" integer. Nothing here reads Dead to move the
 * object, and Restart leaves its position unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleNailHazard : MonoBehaviour
{
    public bool Dead;
    public Vector3 pos;
    public Animator Animation;
    public GameObject child;
    public void Awake()
    {
        this.Animation = (Animator) this.GetComponent(typeof(Animator));
        this.child = this.transform.FindChild("Nail - low").gameObject;
    }
    public void Start()
    {
        this.pos = this.transform.position;
    }
    public void Zapped(GameObject source)
    {
        // Zapped and Jumped both turn off both colliders; they differ only in the Death value (1
        // or 2) and in whether Dead is set.
        this.transform.collider.enabled = false;
        this.Animation.SetInteger("Death", 1);
        this.child.collider.enabled = false;
    }
    public void Jumped(GameObject source)
    {
        this.transform.collider.enabled = false;
        this.Dead = true;
        this.Animation.SetInteger("Death", 2);
        this.child.collider.enabled = false;
    }
    public void Restart(GameObject source)
    {
        this.Dead = false;
        this.transform.collider.enabled = true;
        this.Animation.SetInteger("Death", 0);
        this.child.collider.enabled = true;
    }
}
