/*
 * When the player enters this trigger, it calls exp on the Fading component of the object tagged
 * Fade, which Start looks up once.
 */
using UnityEngine;

[System.Serializable]
public class FallingDeath : MonoBehaviour
{
    public GameObject Fader;

    public virtual void Start()
    {
        Fader = GameObject.FindGameObjectWithTag("Fade");
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        { Debug.Log("FD");
           ((Fading)Fader.GetComponent(typeof(Fading))).exp();

        }
    }
}
