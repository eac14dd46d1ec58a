/*
 * Drives a side-scrolling runner through a CharacterController, using the integer start as a
 * state: 0 waits for a tap, 1 runs and jumps, 2 has reached a "Finish" object, 3 stands on a
 * "Stop" object, 4 is frozen after a death, and 5 sinks slowly. Update averages frame times,
 * applies the state rules, reads touches through Touchcheck, adds gravity and moves the
 * controller. Collisions reported during that Move switch the state. FixedUpdate copies the state
 * into Animator parameters, and OnGUI draws the buttons for it. The object needs Animator,
 * CharacterController, ParticleEmitter, SpriteRenderer and audio components, plus a "Fade"-tagged
 * object that carries Fading1.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Speeds are in units per second: a ground jump starts at 19 upward, the mid-air boost at 30,
    /// and grav removes 60 per second, so a ground jump peaks after about 19/60 ≈ 0.32 s.
    /// </summary>
    private float jumpSpeed = 19f;
    private float djumpSpeed = 30f;
    private float grav = 60f;
    private float vSpeed;
    private float runSpeed;
    /// <summary>
    /// start begins at 5, so the player sinks in place until Changestart sets it to 0.
    /// </summary>
    public int start = 5;
    private float stopped;
    /// <summary>
    /// Holds a boxed bool that stays true while the single mid-air boost is still available for the
    /// current time in the air.
    /// </summary>
    private object jCheck;
    private bool jump;
    private int jumpState;
    /// <summary>
    /// Counts airborne frames up to 5; the boost needs exactly 5, and a ground jump sets it to 5 at
    /// once.
    /// </summary>
    private int delay;
    private int finished;
    private ParticleEmitter emitter;
    private SpriteRenderer spriteren;
    private GameObject Fader;
    public AudioClip[] audios;
    public int levelcheck;
    public int levelunlock;
    public string level = "";
    public Vector3 Velocity = Vector3.zero;
    private Animator anim;
    public CharacterController controller;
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
    private Rect rect;
    private int side;
    private int height;
    private int frameCounter;
    private int startSoundPlayed;
    /// <summary>
    /// A ring of the last 30 frame times, used to smooth movement in place of the raw deltaTime.
    /// </summary>
    private UnityScript.Lang.Array frameTimesArray;
    private float framesSum;
    private float avgFrameTime;
    [NonSerialized]
    public static int sounds;
    private float upperDeltaLimit = 0.018f;
    private float lowerDeltaLimit = 0.014f;
    public void Start()
    {
        this.anim = (Animator) this.GetComponent(typeof(Animator));
        this.controller = (CharacterController) this.GetComponent(typeof(CharacterController));
        this.forward = this.transform.TransformDirection(Vector3.right);
        // Splits the screen into buttons; e.g. a 1120x640 screen gives side 200 and height 160.
        this.side = (int) (Screen.width / 5.6f);
        this.height = Screen.height / 4;
        // Touch and mouse positions count y up from the bottom, while GUI rects count down from
        // the top, so this rect (0.1 to 0.9 of height above the bottom) covers the jump button
        // that OnGUI draws at height*3.1 from the top.
        this.rect = new UnityEngine.Rect(side * 4.5f, height * 0.1f, this.side * 1, height * 0.8f);
        this.frameTimesArray = new UnityScript.Lang.Array();
        // Static, so every instance shares it; 1 (the default when the key is unset) lets
        // Playsound play.
        PlayerMovement.sounds = PlayerPrefs.GetInt("soundson", 1);
        this.emitter = (ParticleEmitter) this.GetComponent(typeof(ParticleEmitter));
        this.spriteren = (SpriteRenderer) this.GetComponent(typeof(SpriteRenderer));
        this.Fader = GameObject.FindGameObjectWithTag("Fade");
    }
    public void Touchcheck()
    {
        // The flag is cleared first so that a tap counts for one Update only; only a touch that
        // begins inside rect sets it again.
        if (this.jump)
            this.jump = false;
        int tapCount = Input.touchCount;
        for (int i = 0; i < tapCount; i++)
        {
            Touch t = Input.GetTouch(i);
            if (this.rect.Contains(t.position) && t.phase == TouchPhase.Began)
                this.jump = true;
        }
    }
    public void Update()
    {
        // The slot index runs 1..29 and then wraps to 0; e.g. 29 + 1 = 30 % 30 = 0.
        this.frameCounter++;
        this.frameCounter %= 30;
        this.frameTimesArray[this.frameCounter] = Time.deltaTime;
        // The sum covers slots 1 to 29 and is divided by 29, leaving slot 0 out; e.g. 29 frames of
        // 0.016 s give 0.464 / 29 = 0.016. framesSum changes only inside this block, so
        // avgFrameTime stays 0 until the array length reaches 30.
        if (this.frameTimesArray.length == 30)
        {
            this.framesSum = 0;
            for (int i = 1; i < this.frameTimesArray.length; ++i)
            {
                this.framesSum += Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.frameTimesArray[i]);
            }
        }
        this.avgFrameTime = this.framesSum / 29;
        // State 0 holds still until a tap; the tap that starts the run is consumed so that it does
        // not also make a jump.
        if (this.start == 0)
        {
            this.vSpeed = 0;
            this.runSpeed = 0;
            if (this.jump)
            {
                this.start = 1;
                this.jump = false;
            }
        }
        if (this.start == 1)
        {
            // Running clears stopped, so the next hit on a "Stop" object can switch to state 3
            // again.
            this.stopped = 0;
            if (this.startSoundPlayed == 0)
            {
                this.Playsound(3);
                this.startSoundPlayed = 1;
            }
            if (this.runSpeed != 14)
                this.runSpeed = 14;
            // A grounded frame resets the jump cycle: a ground jump is allowed, the boost is armed
            // again and the airborne counter restarts.
            if (this.controller.isGrounded)
            {
                this.jumpState = 1;
                this.jCheck = true;
                this.delay = 0;
            }
            if (!this.controller.isGrounded)
            {
                // Leaving the ground detaches the player from any "Stop" object it was parented
                // to.
                this.transform.parent = null;
                this.jumpState = 2;
                // Walking off an edge without jumping makes the boost available after five
                // airborne frames (delay 1..5); a ground jump skips this wait by setting delay to
                // 5.
                if (this.delay <= 4)
                    ++this.delay;
            }
            if (this.jump)
            {
                // The ground-jump branch clears jump, so the boost branch below cannot also fire
                // in the same frame.
                if (this.jumpState == 1)
                {
                    this.vSpeed = this.jumpSpeed;
                    this.jump = false;
                    this.delay = 5;
                }
                // jCheck turns false here, so only one boost is allowed until the next grounded
                // frame.
                if (this.jumpState == 2 && Boo.Lang.Runtime.RuntimeServices.ToBool(this.jCheck) && this.delay == 5)
                {
                    this.Playsound(1);
                    this.anim.SetBool("rocket", true);
                    this.vSpeed = this.djumpSpeed;
                    this.jCheck = false;
                    this.jump = false;
                }
            }
        }
        // Touchcheck runs after the state blocks, so a tap read here is acted on in the next
        // Update.
        if (this.start != 4)
            this.Touchcheck();
        if (this.start == 2)
            this.runSpeed = 0;
        // A tap while stopped returns the state to 1 and keeps jump true, so the next frame's
        // state-1 block makes a ground jump (jumpState was set to 1 here). stopped stays 1 through
        // this frame's Move, so touching the "Stop" object again does not send the player back to
        // state 3.
        if (this.start == 3)
        {
            this.jumpState = 1;
            this.stopped = 1;
            this.vSpeed = 0;
            this.runSpeed = 0;
            if (this.jump)
            {
                this.start = 1;
                this.jump = true;
            }
        }
        if (this.start == 4)
        {
            this.vSpeed = 0;
            this.runSpeed = 0;
            this.jump = false;
        }
        // vSpeed is reset to -5 before gravity on every frame, so the sink speed stays near -5
        // instead of building up.
        if (this.start == 5)
        {
            this.vSpeed = -5;
            this.runSpeed = 0;
            this.jump = false;
        }
        // Gravity stops adding once vSpeed is below -25, which caps the fall just past that value;
        // it is skipped in state 4 so the player stays put. At avgFrameTime 0.016 each frame
        // removes 0.96.
        if (!(this.vSpeed < -25) && this.start != 4)
            this.vSpeed -= this.grav * this.avgFrameTime;
        this.Velocity.y = this.vSpeed;
        this.Velocity.x = this.runSpeed;
        this.controller.Move(this.Velocity * this.avgFrameTime);
    }
    public void OnGUI()
    {
        if (this.start == 0)
        {
	        // Buttons with empty bodies only draw the graphic; the taps themselves are read
	        // through rect in Touchcheck.
	        if (GUI.Button(new UnityEngine.Rect(side * 0.1f, height * 0.1f, this.side * 1, height * 0.8f), "", menu))
	            Application.LoadLevel("MainMenu");
	        if (GUI.Button(new UnityEngine.Rect(side * 4.5f, height * 3.1f, this.side * 1, height * 0.8f), "", startbut))
	            { }
	        return;
		}
        if (this.start == 1 || this.start == 3)
        {
            // delay 5 means the boost is available (or a ground jump was just made), so the boost
            // graphic replaces the jump graphic.
            if (this.delay == 5)
            {
                if (GUI.Button(new UnityEngine.Rect(side * 4.5f, height * 3.1f, this.side * 1, height * 0.8f), "", boostbut))
                    {}
            }
            else
            {
                if (GUI.Button(new UnityEngine.Rect(side * 4.5f, height * 3.1f, this.side * 1, height * 0.8f), "", jumpbut))
                    {}
            }
            if (GUI.Button(new UnityEngine.Rect(side * 0.25f, height * 0.2f, side * 0.3f, height * 0.4f),"", suicidebut))
                this.StartCoroutine(this.Death());
		    return;
		}
        if (this.start == 2)
        {
			// Raises the stored unlock to levelunlock when it is not above levelcheck; GetInt
			// returns 0 for an unset key. This runs on every GUI event while the state is 2.
			if (PlayerPrefs.GetInt("levelunlock1") <= this.levelcheck)
			    PlayerPrefs.SetInt("levelunlock1", this.levelunlock);
            // Calls next on the Fade object's Fading1, then state 5 blocks input and sinks the
            // player.
            if (GUI.Button(new UnityEngine.Rect(side * 4.5f, height * 3.1f, this.side * 1, height * 0.8f), "", nextlevel))
            {
		        ((Fading1) this.Fader.GetComponent(typeof(Fading1))).next();
                this.start = 5;
            }
			if (GUI.Button(new UnityEngine.Rect(side * 0.1f, height * 0.1f, this.side * 1, height * 0.8f), "", menu))
		        Application.LoadLevel("MainMenu");
			return;
		}
    }
    public void Triggercheck()
    {
        // Reads the space key and mouse clicks inside rect; in state 1 a pending jump is dropped
        // first.
        if (this.start == 1 && this.jump)
            this.jump = false;
        if (Input.GetKeyDown("space"))
            this.jump = true;
        if (Input.GetMouseButtonDown(0) && this.rect.Contains(Input.mousePosition))
            this.jump = true;
    }
    public void Playsound(int audionum)
    {
        if (PlayerMovement.sounds == 1)
        {
            // audionum indexes audios directly: 1 boost, 2 death, 3 run start, 4 finish.
            this.audio.clip = this.audios[audionum];
            this.audio.Play();
        }
    }
    public void FixedUpdate()
    {
        // Animator parameters follow the state on every physics step.
        if (this.start == 0)
        {
            this.anim.SetBool("rocket", false);
            this.anim.SetBool("jumping", false);
            this.anim.SetFloat("speed", 0);
        }
        if (this.start == 1)
        {
            if (this.controller.isGrounded)
            {
                this.anim.SetFloat("speed", 2f);
                this.anim.SetBool("rocket", false);
                this.anim.SetBool("jumping", false);
            }
            if (!this.controller.isGrounded)
                this.anim.SetBool("jumping", true);
        }
        if (this.start == 2)
            this.anim.SetBool("winning", true);
    }
    public IEnumerator Death()
    {
        // Hides the sprite, emits particles and freezes movement through state 4, then after one
        // second calls Fading1.exp.
        this.spriteren.enabled = false;
        this.emitter.emit = true;
        this.start = 4;
        this.Playsound(2);
        Debug.Log("Death");
        yield return new WaitForSeconds(1);
        ((Fading1) this.Fader.GetComponent(typeof(Fading1))).exp();
    }
    public void Changestart()
    {
        this.start = 0;
    }
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
		// Landing on a "Stop" object parents the player to it so that it moves along, and allows
		// ground jumps; state 3 is entered only when stopped is 0.
		if (hit.gameObject.tag == "Stop")
		{
			this.jumpState = 1;
		    this.anim.SetFloat("speed", 0);
		    this.anim.SetBool("jumping", false);
		    this.anim.SetBool("rocket", false);
			this.transform.parent = hit.transform;
			if (this.stopped == 0)
			    this.start = 3;
		}
		if (hit.gameObject.tag == "FallingDeath")
		{
			// A fall death calls exp at once, without the hidden sprite, particles or one-second
			// wait of Death.
			Debug.Log("FD");
			this.start = 4;
		    ((Fading1) this.Fader.GetComponent(typeof(Fading1))).exp();
		}
		if (hit.gameObject.tag == "Death")
		    this.StartCoroutine(this.Death());
		if (hit.gameObject.tag == "Finish")
		{
		    // State 2 zeroes runSpeed in Update and makes OnGUI show the unlock and next-level
		    // buttons.
		    this.Playsound(4);
			this.start = 2;
		    finished = 1;
		    this.anim.SetBool("levelfinished", true);
		}
    }
}
