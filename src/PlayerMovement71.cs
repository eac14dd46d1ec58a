/*
 * Runs the player through the same start states with added slide and shoot inputs: 0 waits for a
 * tap, 1 runs, 2 has finished, 4 is frozen after a death, and 5 sinks. start begins at 3, which
 * Update has no block for, so the player only falls under gravity with no run speed until
 * Changestart sets 0. Update first polls touches, then averages frame times, ages the
 * LineRenderer, applies the state rules and gravity, and moves the CharacterController. Collisions
 * during that Move kill the player, bounce it, finish the level or notify hazards by SendMessage.
 * Restart sends "Restart" to the active "Enemy" and "Death" objects, which hazard components such
 * as NailHazard answer.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlayerMovement71 : MonoBehaviour
{
    /// <summary>
    /// A ground jump starts at 19 upward; the boost uses 1.5 times that, 28.5.
    /// </summary>
    public float jumpSpeed = 19f;
    public float grav = 60f;
    public float vSpeed;
    public float runSpeed;
    public int start = 3;
    public object jCheck;
    public bool jump;
    /// <summary>
    /// slide follows a touch held in rectslide; sliding and the Animator "sliding" integer copy it
    /// only on grounded running frames.
    /// </summary>
    public bool slide;
    public bool sliding;
    public bool shoot;
    public int JumpState;
    /// <summary>
    /// Counts airborne frames up to 3; the boost needs exactly 3.
    /// </summary>
    public int delay;
    public int finished;
    public int pause;
    public AudioClip[] audios;
    public int levelcheck;
    public int levelunlock;
    public string level = "";
    private Vector3 vel = Vector3.zero;
    private ParticleEmitter emitter;
    private SpriteRenderer spriteren;
    private GameObject Fader;
    public Animator anim;
    public CharacterController controller;
    public GUIStyle menu;
    public GUIStyle nextlevel;
    public GUIStyle levelcompleted;
    public GUIStyle jumpbut;
    public GUIStyle shootbut;
    public GUIStyle startbut;
    public GUIStyle boostbut;
    public GUIStyle slidebut;
    public GUIStyle suicidebut;
    public Vector3 forward;
    public int seconds;
    public int secondssliding;
    public GUIStyle textStyle;
    /// <summary>
    /// Boxed direction vectors set once in Start from the starting rotation.
    /// </summary>
    public object ForwardDirection;
    public object down;
    /// <summary>
    /// These rects use bottom-origin touch and mouse coordinates, so they match buttons that OnGUI
    /// draws at height*3.1 from the top; e.g. at 1120x640 side is 200, so rect starts at x 900 and
    /// rectslide at x 680.
    /// </summary>
    public Rect rect;
    public Rect rectslide;
    public Rect rectleft;
    public Transform Laser;
    public Transform GunTransform;
    public int side;
    public int height;
    /// <summary>
    /// The touch count for this frame; 0 means no finger is down.
    /// </summary>
    public int tapCount;
    public int frameCounter;
    public UnityScript.Lang.Array frameTimesArray;
    public float framesSum;
    public float avgFrameTime;
    public LineRenderer line;
    [NonSerialized]
    public static int sounds;
    /// <summary>
    /// Makes the run-start sound play only once.
    /// </summary>
    public int GoStarted;
    public void Start()
    {
        this.anim = (Animator) this.GetComponent(typeof(Animator));
        this.controller = (CharacterController) this.GetComponent(typeof(CharacterController));
        this.forward = this.transform.TransformDirection(Vector3.right);
        this.ForwardDirection = this.transform.TransformDirection(Vector3.right);
        this.down = this.transform.TransformDirection(Vector3.down);
        this.side = (int) (Screen.width / 5.6f);
        this.height = Screen.height / 4;
        this.rect = new UnityEngine.Rect(side * 4.5f, height * 0.1f, this.side * 1, height * 0.8f);
        this.rectslide = new UnityEngine.Rect(side * 3.4f, height * 0.1f, this.side * 1, height * 0.8f);
        this.rectleft = new UnityEngine.Rect(side * 0.1f, height * 0.1f, this.side * 1, height * 0.8f);
        this.frameTimesArray = new UnityScript.Lang.Array();
        this.line = (LineRenderer) this.GetComponent(typeof(LineRenderer));
        PlayerMovement71.sounds = PlayerPrefs.GetInt("soundson", 1);
        this.emitter = (ParticleEmitter) this.GetComponent(typeof(ParticleEmitter));
        this.spriteren = (SpriteRenderer) this.GetComponent(typeof(SpriteRenderer));
        this.Fader = GameObject.FindGameObjectWithTag("Fade");
    }
    public void Touchcheck()
    {
        // Jump and shoot last for one Update, while slide persists across frames until its touch
        // ends.
        if (this.jump)
            this.jump = false;
        if (this.shoot)
            this.shoot = false;
        this.tapCount = Input.touchCount;
        // A touch that began in rectslide but ended elsewhere never reaches the Ended check below,
        // so slide is cleared here once no touch is left.
        if (this.tapCount == 0 && this.slide)
            this.slide = false;
        for (int i = 0; i < this.tapCount; i++)
        {
            Touch t = Input.GetTouch(i);
            if (this.rect.Contains(t.position) && t.phase == TouchPhase.Began)
                this.jump = true;
            if (this.rectslide.Contains(t.position))
            {
                if (t.phase == TouchPhase.Began)
                    this.slide = true;
                if (t.phase == TouchPhase.Ended)
                    this.slide = false;
            }
        }
    }
    public void Update()
    {
        // Touches are polled before the state blocks, so a tap is acted on in the same Update.
        if (this.start != 4)
            this.Touchcheck();
        this.frameCounter++;
        this.frameCounter %= 30;
        this.frameTimesArray[this.frameCounter] = Time.deltaTime;
        // framesSum is reset every frame and filled only once the array holds 30 entries, so
        // avgFrameTime is 0 until then and after that is the average of slots 1 to 29.
        this.framesSum = 0;
        if (this.frameTimesArray.length == 30)
        {
            for (int i = 1; i < this.frameTimesArray.length; ++i)
            {
                this.framesSum += Boo.Lang.Runtime.RuntimeServices.UnboxSingle(this.frameTimesArray[i]);
            }
        }
        this.avgFrameTime = this.framesSum / 29;
        // Once enabled, the LineRenderer stays visible for four Update frames: seconds counts 1,
        // 2, 3, 4, and at 4 the line is switched off and the count reset.
        if (this.line.enabled == true)
        {
            ++this.seconds;
            if (this.seconds == 4)
            {
                this.line.enabled = false;
                this.seconds = 0;
            }
        }
        if (this.start == 0)
        {
            this.vSpeed = 0;
            this.runSpeed = 0;
            if (this.jump)
            {
                this.start = 1;
                this.jump = false;
                this.shoot = false;
            }
        }
        if (this.start == 1)
        {
            if (this.GoStarted == 0)
            {
                this.Playsound(6);
                this.GoStarted = 1;
            }
            // The run speed here is 15 units per second.
            if (this.runSpeed != 15)
                this.runSpeed = 15;
            if (this.controller.isGrounded)
            {
                this.JumpState = 1;
                this.jCheck = true;
                this.delay = 0;
                // sliding and its Animator value change only on grounded frames; in the air
                // FixedUpdate sets the Animator value back to 0.
                if (this.slide)
                {
                    this.sliding = true;
                    this.anim.SetInteger("sliding", 1);
                }
                else
                {
                    this.anim.SetInteger("sliding", 0);
                    this.sliding = false;
                }
            }
            if (!this.controller.isGrounded)
            {
                // The pause flag set by a "Stop" hit is cleared once the player is airborne.
                if (this.pause != 0)
                    this.pause = 0;
                this.JumpState = 2;
                // delay runs 1..3, so walking off an edge makes the boost available after three
                // airborne frames; a ground jump sets 3 at once.
                if (this.delay <= 2)
                    ++this.delay;
            }
            if (this.jump)
            {
                if (this.JumpState == 1)
                {
                    this.vSpeed = this.jumpSpeed;
                    this.jump = false;
                    this.delay = 3;
                }
                // jCheck turns false, so only one boost is allowed per time in the air.
                if (this.JumpState == 2 && Boo.Lang.Runtime.RuntimeServices.ToBool(this.jCheck) && this.delay == 3)
                {
                    this.Playsound(1);
                    this.anim.SetBool("rocket", true);
                    this.vSpeed = this.jumpSpeed * 1.5f;
                    this.jCheck = false;
                    this.jump = false;
                }
            }
        }
        if (this.start == 2)
            this.runSpeed = 0;
        if (this.start == 4)
        {
            this.vSpeed = 0;
            this.runSpeed = 0;
            this.jump = false;
            this.shoot = false;
        }
        // vSpeed is reset to -5 before gravity each frame, keeping the sink speed near -5.
        if (this.start == 5)
        {
            this.vSpeed = -5;
            this.runSpeed = 0;
            this.jump = false;
            this.shoot = false;
        }
        // Gravity stops adding below -20, capping the fall; it is skipped in state 4.
        if (!(this.vSpeed < -20) && this.start != 4)
            this.vSpeed -= this.grav * this.avgFrameTime;
        this.vel.y = this.vSpeed;
        this.vel.x = this.runSpeed;
        this.controller.Move(this.vel * this.avgFrameTime);
    }
    public void OnGUI()
    {
        if (this.start == 0)
        {
	        if (GUI.Button(new UnityEngine.Rect(side * 0.1f, height * 0.1f, this.side * 1, height * 0.8f), "", menu))
	            Application.LoadLevel("MainMenu");
	        if (GUI.Button(new UnityEngine.Rect(side * 4.5f, height * 3.1f, this.side * 1, height * 0.8f), "", startbut))
	            { }
	        return;
		}
        if (this.start == 1)
        {
            // delay 3 means the boost is available, so the boost graphic replaces the jump
            // graphic.
            if (this.delay == 3)
            {
                if (GUI.Button(new UnityEngine.Rect(side * 4.5f, height * 3.1f, this.side * 1, height * 0.8f), "", boostbut))
                    {}
            }
            else
            {
                if (GUI.Button(new UnityEngine.Rect(side * 4.5f, height * 3.1f, this.side * 1, height * 0.8f), "", jumpbut))
                    {}
            }
            // Draws only the slide graphic over rectslide; the input itself comes through
            // Touchcheck.
            if (GUI.Button(new UnityEngine.Rect(side * 3.4f, height * 3.1f, this.side * 1, height * 0.8f), "", slidebut))
                {}
            if (GUI.Button(new UnityEngine.Rect(side * 0.25f, height * 0.2f, side * 0.3f, height * 0.4f),"", suicidebut))
                this.StartCoroutine(this.Death());
		    return;
		}
        if (this.start == 2)
        {
			// Raises the stored unlock under "levelunlock6" when it is not above levelcheck; in
			// state 2 only the menu button follows.
			if (PlayerPrefs.GetInt("levelunlock6") <= this.levelcheck)
			    PlayerPrefs.SetInt("levelunlock6", this.levelunlock);
			if (GUI.Button(new UnityEngine.Rect(side * 0.1f, height * 0.1f, this.side * 1, height * 0.8f), "", menu))
		        Application.LoadLevel("MainMenu");
			return;
        }
    }
    public void Triggercheck()
    {
        // Clears all three flags, then sets them from a click in rect, rectslide or rectleft; a
        // click sets slide only until the next call.
        if (this.jump)
            this.jump = false;
        if (this.shoot)
            this.shoot = false;
        if (this.slide)
            this.slide = false;
        if (Input.GetMouseButtonDown(0) && this.rect.Contains(Input.mousePosition))
            this.jump = true;
        if (Input.GetMouseButtonDown(0) && this.rectslide.Contains(Input.mousePosition))
            this.slide = true;
        if (Input.GetMouseButtonDown(0) && this.rectleft.Contains(Input.mousePosition))
        {
            this.shoot = true;
        }
    }
    public void FixedUpdate()
    {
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
            {
                // Any airborne running frame sets the Animator sliding value back to 0.
                this.anim.SetInteger("sliding", 0);
                this.anim.SetBool("jumping", true);
            }
        }
        if (this.start == 2)
            this.anim.SetBool("winning", true);
    }
    public void Playsound(int audionum)
    {
        if (PlayerMovement71.sounds == 1)
        {
            // audionum indexes audios directly: 1 boost, 3 death, 5 enemy bounce, 6 run start, 7
            // finish.
            this.audio.clip = this.audios[audionum];
            this.audio.Play();
        }
    }
    public IEnumerator Death()
    {
        // Hides the sprite, emits particles and freezes movement through state 4, then after one
        // second calls Fading51.exp.
        this.spriteren.enabled = false;
        this.emitter.emit = true;
        this.start = 4;
        this.Playsound(3);
        Debug.Log("Death");
        yield return new WaitForSeconds(1);
        ((Fading51) this.Fader.GetComponent(typeof(Fading51))).exp();
    }
    public void Changestart()
    {
        this.start = 0;
    }
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
		// A "Stop" hit here only sets pause and resets the animation; it changes neither the state
		// nor the parent.
		if (hit.gameObject.tag == "Stop")
		{
			this.pause = 1;
		    this.anim.SetFloat("speed", 0);
		    this.anim.SetBool("jumping", false);
		    this.anim.SetBool("rocket", false);
		}
		// A "Death" object both kills the player and receives "Zapped"; DontRequireReceiver keeps
		// SendMessage from logging an error when no component has that method.
		if (hit.gameObject.tag == "Death")
		{
		    this.StartCoroutine(this.Death());
			hit.transform.SendMessage("Zapped", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		if (hit.gameObject.tag == "FallingDeath")
		{
			Debug.Log("FD");
			this.start = 4;
		    ((Fading51) this.Fader.GetComponent(typeof(Fading51))).exp();
		}
        // A bullet kills the player and is destroyed.
        if (hit.gameObject.tag == "bullet")
        {
            this.StartCoroutine(this.Death());
            Destroy(hit.gameObject);
        }
        // Hitting an enemy bounces the player up at 10 and sends "Jumped", which in NailHazard
        // turns off its colliders and sinks it.
        if (hit.gameObject.tag == "Enemy")
		{
			this.Playsound(5);
			this.vSpeed = 10;
		    this.anim.SetBool("rocket", false);
			hit.gameObject.SendMessage("Jumped", this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		if (hit.gameObject.tag == "Finish")
		{
		    // Finishing sets state 2, which zeroes runSpeed and shows the unlock and menu GUI.
		    this.Playsound(7);
			this.start = 2;
		    finished = 1;
		    this.anim.SetInteger("sliding", 0);
		    this.anim.SetBool("levelfinished", true);
		}
    }
    public void Restart()
    {
        // FindGameObjectsWithTag returns only active objects; hazards whose colliders were
        // switched off stay active and are still found.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject[] hazards = GameObject.FindGameObjectsWithTag("Death");
        for (int i = 0; i < gos.Length; i++)
            gos[i].SendMessage("Restart", this.gameObject, SendMessageOptions.DontRequireReceiver);
        for (int i = 0; i < hazards.Length; i++)
            hazards[i].SendMessage("Restart", this.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
