/*
 * Drives a runner whose CharacterController moves right at a fixed speed, with a ground jump and
 * one airborne boost working against gravity. The integer start holds the game state: 0 waiting, 1
 * running, 2 finished, 3 held by an obstacle, 4 dead, 5 leaving the level. Update, FixedUpdate and
 * OnGUI each branch on it, while collision callbacks, the Death coroutine and the GUI buttons
 * change it. Jump input arrives through the jump flag, which Touchcheck rewrites each frame from
 * taps inside rect. Death and next-level requests go to the Fading4 component on the object tagged
 * Fade.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class PlayerMovement5 : MonoBehaviour
{
    public AudioClip[] audios;
    public int levelcheck;
    public int levelunlock;
    public string level = "";
    private float jumpSpeed = 19.0f; //19
    private float grav = 60.0f; //60
    public Vector3 vel = Vector3.zero;
    private float vSpeed;
    private float runSpeed;
    /// <summary>
    /// Begins at 5, where the player sinks at -5 and input is ignored, until Changestart sets it to
    /// 0.
    /// </summary>
    private int start = 5;
    private float stopped;
    private object jCheck;
    private Animator anim;
    private CharacterController controller;
    private ParticleEmitter emitter;
    private bool jump;
    private int jumpState;
    /// <summary>
    /// Counts airborne frames up to 5; a boost needs 5, which a ground jump sets at once.
    /// </summary>
    private int delay;
    private int finished;
    private SpriteRenderer spriteren;
    private GameObject Fader;
    public GUIStyle menu;
    public GUIStyle nextlevel;
    public GUIStyle jumpbutton;
    public GUIStyle levelcompleted;
    public GUIStyle jumpbut;
    public GUIStyle startbut;
    public GUIStyle textStyle;
    public GUIStyle boostbut;
    public GUIStyle suicidebut;
    private Vector3 forward;
    public Rect rect;
    private int side;
    private int height;
    [System.NonSerialized]
    public static int sounds;
    private int frameCounter = 0;
    private int startSoundPlayed;
    /// <summary>
    /// Ring of recent frame times, written at indices 1 to 29 and then 0 as frameCounter wraps.
    /// </summary>
    private Array frameTimesArray;
    private float upperDeltaLimit = 0.018f;
    private float lowerDeltaLimit = 0.014f;
    private float framesSum = 0.0f;
    private float avgFrameTime;

    public virtual void Awake()
    {
        anim = (Animator)GetComponent(typeof(Animator));
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        forward = transform.TransformDirection(Vector3.right);
        // For example, a 1120x720 screen gives side 200 and height 180, so rect is at x 900, y 18,
        // 200 wide and 144 tall.
        side = (int)(Screen.width / 5.6f);
        height = Screen.height / 4;
        // rect uses screen coordinates with y measured up from the bottom, so it covers the same
        // area as the OnGUI jump button drawn at height*3.1 from the top.
        rect = new Rect(side * 4.5f, height * 0.1f, side*1, height * 0.8f);
        frameTimesArray = new Array();
        // The sound flag is static and so shared by every instance; Playsound plays only when it
        // is 1.
        sounds = PlayerPrefs.GetInt("soundson", 1);
        emitter = (ParticleEmitter)GetComponent(typeof(ParticleEmitter));
        spriteren = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        Fader = GameObject.FindGameObjectWithTag("Fade");
    }

    public virtual void Touchcheck()
    {
        // jump lasts only until the next Touchcheck, which clears it before looking for a tap that
        // began inside rect.
        if (jump) jump = false;
        int count = Input.touchCount;
        for(int t = 0; t < count; t++)
        {
            Touch touch = Input.GetTouch(t);
            if (rect.Contains(touch.position) && touch.phase == TouchPhase.Began) jump = true;
        }
    }

    //Movement and states
    public virtual void Update()
    {
        //Calculates average deltaTime at runtime and averges it for fluctuating framerates
        frameCounter++;
        frameCounter %= 30;
        frameTimesArray[frameCounter] = Time.deltaTime;

        framesSum = 0;
        // Until the array holds 30 entries, framesSum stays 0, so avgFrameTime is 0 and neither
        // gravity nor Move changes anything. After that it is the mean of slots 1 to 29; for
        // example, 29 frames of 0.016 s give 0.016.
        if (frameTimesArray.length == 30)
        {
            for( int i = 1; i < frameTimesArray.length; ++i )
            {
                framesSum += (float)frameTimesArray[i];
            }
        }
                avgFrameTime = framesSum / 29;
        //Level start position and game starts
        if (start == 0)
        {

            vSpeed = 0;
            runSpeed = 0;
            // Touchcheck runs later in Update, so a tap seen in one frame starts the run in the
            // next.
            if (jump)
            {
                start = 1;
                jump = false;
            }
        }

        //Game playable, first jump can only be done at start
        if (start == 1)
        {
            if (startSoundPlayed == 0)
            {
                Playsound(3);
                startSoundPlayed=1;
            }

            runSpeed = 14;
            // Landing re-arms the boost by setting jCheck true and delay to 0.
            if (controller.isGrounded)
            {
                jumpState = 1;
                jCheck = true;
                delay = 0;
            }

            if (!controller.isGrounded)
            {
                transform.parent = null;
                jumpState = 2;
                // delay stops at 5, so after walking off a ledge the player must spend five
                // airborne frames before a boost is allowed.
                if (delay <= 4) delay++;
            }

            if (jump)
            {
                // A ground jump clears jump, so the boost check below cannot also fire in the same
                // frame.
                if (jumpState == 1)
                {
                    vSpeed = jumpSpeed;
                    jump = false;
                    delay = 5;
                }

                //Boost
                if (jumpState == 2 && jCheck is bool && (bool)jCheck && delay == 5)
                {
                    // Only one boost per airtime, because jCheck stays false until the controller
                    // is grounded again.
                    Playsound(1);
                    anim.SetBool("rocket", true);
                    vSpeed = 30;
                    jCheck = false;
                    jump = false;
                }
            }
        }
        // Skipped while dead, so no tap can set jump after death.
        if (start != 4) Touchcheck();

        //Level finished, player stops
        if (start == 2) runSpeed = 0;

        //Collision with stopping state
        if (start == 3)
        {
            jumpState = 1;
            // stopped is only ever set here, so only the first Stop contact enters state 3; later
            // contacts just park the player on the obstacle.
            stopped = 1;
            vSpeed = 0;
            runSpeed = 0;
            if (jump)
            {
                // jump stays true so that next frame's state 1 block, which runs before
                // Touchcheck, jumps at once from jumpState 1.
                start = 1;
                jump = true;
            }
        }

        //Death state - Game ends, waits for scene to restart and resets to start state
        if (start == 4)
        {
            vSpeed = 0;
            runSpeed = 0;
            jump = false;
        }
        if (start == 5)
        {
            vSpeed = -5;
            runSpeed = 0;
            jump = false;
        }
        //Downward movement in the air
        if (vSpeed >= -20 && start != 4) vSpeed -= grav * avgFrameTime;
        // Gravity above applies only while vSpeed is at least -20, which caps the fall near -20.
        // At avgFrameTime 0.016 it subtracts 0.96 per frame, so a jump at 19 peaks after about 20
        // frames.
        vel.y = vSpeed;
        vel.x = runSpeed;
        // Move uses the averaged frame time instead of this frame's deltaTime, which smooths the
        // step when frame times fluctuate.
        controller.Move(vel * avgFrameTime);
    }

    //Drawn UI
    public virtual void OnGUI()
    {
        //Level start UI - Menu and jump buttons
        if (start == 0)
        {

            if (GUI.Button(new Rect(side * 0.1f, height * 0.1f, side*1, height * 0.8f), "", menu)) Application.LoadLevel("MainMenu");
            // Click results of the start and jump buttons are ignored; they act as images, and
            // taps inside rect set jump instead.
            if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side*1, height* 0.8f), "", startbut))
            { }
        }

        //Level running UI - Suicide and jump buttons
        if (start == 1 || start == 3)
        {
            // Shows the boost image once delay reaches 5, the point at which a boost can be used.
            if (delay == 5)
            {
                if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side*1, height* 0.8f), "", boostbut))
                { }
            }
            else if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side*1, height* 0.8f), "", jumpbut))
            { }
            if (GUI.Button(new Rect(side * 0.25f, height * 0.2f, side * 0.3f, height * 0.4f), "", suicidebut)) StartCoroutine(Death());
        }

        //Level completed - Menu and next level buttons
        if (start == 2)
        {
            // Runs on every OnGUI call in state 2, raising the stored unlock to levelunlock only
            // while the stored value is not above levelcheck.
            if (PlayerPrefs.GetInt("levelunlock4") <= levelcheck) PlayerPrefs.SetInt("levelunlock4", levelunlock);
            if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side*1, height* 0.8f), "", nextlevel))
            {
                ((Fading4)Fader.GetComponent(typeof(Fading4))).next();
                // State 5 shuts out input and lets the player sink while the fade proceeds.
                start = 5;
            }
            if (GUI.Button(new Rect(side * 0.1f, height * 0.1f, side*1f, height * 0.8f), "", menu)) Application.LoadLevel("MainMenu");
        }
    }

    public virtual void Triggercheck()
    {
        // Keyboard and mouse route: space, or a click inside rect, sets jump.
        if (start == 1 && jump) jump = false;
        //jump trigger through keyboard or mouse
        if (Input.GetKeyDown("space")) jump = true;
        if (Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition)) jump = true;
    }

    public virtual void Playsound(int audionum)
    {
        // audios must reach index 4, the highest used: 1 boost, 2 death, 3 level start, 4 finish.
        if (sounds == 1)
        {
            audio.clip = audios[audionum];
            audio.Play();
        }
    }
    //Variable animations
    public virtual void FixedUpdate()
    {
        if (start == 0)
        {
            anim.SetBool("rocket", false);
            anim.SetBool("jumping", false);
            anim.SetFloat("speed", 0.0f);
        }
        if (start == 1)
        {
            if (controller.isGrounded)
            {
                anim.SetFloat("speed", 2.0f);
                anim.SetBool("rocket", false);
                anim.SetBool("jumping", false);
            }
            if (!controller.isGrounded)
                anim.SetBool("jumping", true);
        }
        if (start == 2)
            anim.SetBool("winning", true);
    }

    public virtual IEnumerator Death()
    {
        // The sprite hides and particles emit at once, but the fade's exp call waits one second.
        spriteren.enabled = false;
        emitter.emit = true;
        start = 4;
        Playsound(2);
        Debug.Log("Death");
        yield return new WaitForSeconds(1);
        ((Fading4)Fader.GetComponent(typeof(Fading4))).exp();
    }

    //Player placement
    public virtual void Changestart()
    {
        // Waiting state; the run then begins on the next tap inside rect.
        start = 0;
    }

    //Collider events
    public virtual void OnControllerColliderHit(ControllerColliderHit hit)
    {
        //Collision with obstacle
        if (hit.gameObject.tag == "Stop")
        {
            jumpState = 1;
            delay = 0;
            anim.SetFloat("speed", 0.0f);
            anim.SetBool("jumping", false);
            anim.SetBool("rocket", false);
            // Parenting makes the player ride the obstacle; state 1 clears the parent once
            // airborne.
            transform.parent = hit.transform;
            if (stopped == 0) start = 3;
        }
        if (hit.gameObject.tag == "FallingDeath")
        {
            Debug.Log("FD");
            // Unlike Death, this path skips the sound, particles and delay and calls exp
            // immediately.
            start = 4;
            ((Fading4)Fader.GetComponent(typeof(Fading4))).exp();
        }
        if (hit.gameObject.tag == "Death")
            StartCoroutine(Death());

        //Collision with level finish
        if (hit.gameObject.tag == "Finish")
        {
            Playsound(4);
            // State 2 zeroes runSpeed, and OnGUI then offers the next-level and menu buttons.
            start = 2;
            finished = 1;
            anim.SetBool("levelfinished", true);
        }

    }
}
