/*
 * Switches off this hazard's own collider and the collider of its "Nail - low" child when zapped
 * or jumped, and turns them back on in Restart; the Animator integer "Death" follows along (1
 * zapped, 2 jumped, 0 reset). Only a jump sets Dead, which makes Update sink the object, and
 * Restart puts it back at the position Start recorded after Awake cached the components.
 */
using System;
using UnityEngine;

[Serializable]
public class NailHazard : MonoBehaviour
{
    public bool Dead;
    public Vector3 pos;
    public Animator Animation;
    public GameObject child;
    public Collider col;
    public void Awake()
    {
        this.Animation = (Animator) this.GetComponent(typeof(Animator));
        this.child = this.transform.FindChild("Nail - low").gameObject;
        this.col = this.transform.collider;
    }
    public void Start()
    {
        this.pos = this.transform.position;
    }
    public void Update()
    {
        if (this.Dead)
            this.transform.Translate(Vector3.down * Time.deltaTime * 15);
    }
    public void Zapped(GameObject source)
    {
        Debug.Log("i'm Hot!");
        this.col.enabled = false;
        this.Animation.SetInteger("Death", 1);
        this.child.collider.enabled = false;
    }
    public void Jumped(GameObject source)
    {
        this.col.enabled = false;
        this.Dead = true;
        this.Animation.SetInteger("Death", 2);
        this.child.collider.enabled = false;
    }
    public void Restart(GameObject source)
    {
        this.Dead = false;
        this.transform.position = this.pos;
        this.col.enabled = true;
        this.Animation.SetInteger("Death", 0);
        this.child.collider.enabled = true;
    }
}
