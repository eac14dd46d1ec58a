using UnityEngine;
using System.Collections;

/// <summary>
/// The scene fader on the object tagged "Fade". The scene fades in as it starts, then the player is
/// taken out of its drop-in state (Changestart). exp() fades out and loads the same scene again;
/// next() fades out and loads the next scene in build order. The fade shows through the Animator's
/// "fadeout" bool.
/// </summary>
[System.Serializable]
public class Fading : MonoBehaviour
{
    public float fadeTime = 1;
    private Animator anim;

    public virtual void Awake()
    {
        anim = (Animator)GetComponent(typeof(Animator));
    }

    public virtual IEnumerator Start()
    {
        anim.SetBool("fadeout", false);
        yield return new WaitForSeconds(fadeTime);
        GameObject.FindGameObjectWithTag("Player").SendMessage("Changestart", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void exp()
    {
        StartCoroutine(FadeOut(Application.loadedLevel));
    }

    public virtual void next()
    {
        StartCoroutine(FadeOut(Application.loadedLevel + 1));
    }

    public virtual IEnumerator FadeOut(int level)
    {
        anim.SetBool("fadeout", true);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel(level);
    }
}

// The faders' other names: each stage's controller asks for its own, FallingDeath for any of them.
public class Fading1 : Fading { }
public class Fading2 : Fading { }
public class Fading3 : Fading { }
public class Fading4 : Fading { }
public class Fading5 : Fading { }
public class Fading51 : Fading { }
