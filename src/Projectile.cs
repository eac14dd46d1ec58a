/*
 * Raycasts 10 units along the forward direction captured in Awake and logs any hit; Stop pushes
 * the rigidbody away with a force at a random angle and clears Detect.
 */
using System;
using UnityEngine;

[Serializable]
public class Projectile : MonoBehaviour
{
    public Animator anim;
    public Transform target;
    public object Detect;
    public object fwd;
    public void Awake()
    {
        this.Detect = true;
        this.fwd = this.transform.TransformDirection(Vector3.forward);
    }
    public void Update()
    {
        if (Physics.Raycast(this.transform.position, (Vector3) this.fwd, 10))
            MonoBehaviour.print("There is something in front of the object!");
    }
    public void Stop()
    {
        // Random.Range with ints excludes its upper bound, so the down vector is turned 10 to 169
        // degrees about z and scaled to 200.
        Quaternion rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(10, 170));
        Vector3 force = rotation * Vector3.down * 200;
        this.transform.rigidbody.AddForce(force);
        this.Detect = false;
    }
}
