/*
 * Moves a side-scrolling runner: Update reads touches into jump and slide flags, advances the
 * state in start and moves the CharacterController by gravity and run speed scaled with a smoothed
 * frame time. OnGUI draws buttons where the touch rects lie and, once finished, saves the unlock
 * and offers next-level and menu buttons. FixedUpdate mirrors the state into Animator parameters.
 * Collisions switch the state to finished or dead, or bounce the player off enemies.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class PlayerMovement7 : MonoBehaviour
{
	public float jumpSpeed;
	public float grav;
	public float vSpeed;
	public float runSpeed;
	/// <summary>
	/// 3 on creation, 0 after Changestart (standing until a jump), 1 running, 2 finished, 4 dead or
	/// leaving (frozen, input ignored), 5 sinking at a fixed -5.
	/// </summary>
	public int start;
	/// <summary>
	/// Boxed bool allowing one mid-air boost; it is reset to true on every grounded frame and
	/// cleared when the boost fires.
	/// </summary>
	public object jCheck;
	public bool jump;
	public bool slide;
	public bool sliding;
	public bool shoot;
	public int jumpState;
	/// <summary>
	/// Counts airborne frames up to 3. A boost requires 3, which a ground jump sets directly, while
	/// running off a ledge needs three airborne frames.
	/// </summary>
	public int delay;
	public int finished;
	public int pause;
	public AudioClip[] audios;
	public int levelcheck;
	public int levelunlock;
	public string level;
	private Vector3 vel;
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
	public object forwardDirection;
	public object down;
	public Rect rect;
	public Rect rectslide;
	public Rect rectleft;
	public Transform Laser;
	public Transform gun;
	public int side;
	public int height;
	public int tapCount;
	public int frameCounter;
	public UnityScript.Lang.Array frameTimesArray;
	public float framesSum;
	public float avgFrameTime;
	public LineRenderer line;
	[System.NonSerialized]
	public static int sounds;
	public int startSoundPlayed;
	
	public PlayerMovement7()
	{
		jumpSpeed = 19;
		grav = 60;
		start = 3;
		level = string.Empty;
		vel = Vector3.zero;
	}
	
	public virtual void Start()
	{
		anim = (Animator) GetComponent(typeof(Animator));
		controller = (CharacterController) GetComponent(typeof(CharacterController));
		forward = transform.TransformDirection(Vector3.right);
		forwardDirection = transform.TransformDirection(Vector3.right);
		down = transform.TransformDirection(Vector3.down);
		// Touch coordinates start at the bottom-left, so these rects match the bottom-row buttons
		// that OnGUI draws at height * 3.1 from the top. For 1120x640, side is 200 and height 160,
		// giving jump x 900 to 1100 and slide x 680 to 880, both at y 16 to 144.
		side = (int) (Screen.width / 5.6f);
		height = Screen.height / 4;
		rect = new Rect(side * 4.5f, height * 0.1f, side * 1, height * 0.8f);
		rectslide = new Rect(side * 3.4f, height * 0.1f, side * 1, height * 0.8f);
		rectleft = new Rect(side * 0.1f, height * 0.1f, side * 1, height * 0.8f);
		frameTimesArray = new UnityScript.Lang.Array();
		line = (LineRenderer) GetComponent(typeof(LineRenderer));
		sounds = PlayerPrefs.GetInt("soundson", 1);
		emitter = (ParticleEmitter) GetComponent(typeof(ParticleEmitter));
		spriteren = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		Fader = GameObject.FindGameObjectWithTag("Fade");
	}
	
	/// <summary>
	/// Only jump and slide are set here. Jump lasts just the frame a touch begins in its rect;
	/// slide holds until a touch ends in its rect or no fingers remain.
	/// </summary>
	public virtual void Touchcheck()
	{
		if (jump)
		{
			jump = false;
		}
		if (shoot)
		{
			shoot = false;
		}
		tapCount = Input.touchCount;
		if (tapCount == 0 && slide)
		{
			slide = false;
		}
		for (int i = 0; i < tapCount; ++i)
		{
			Touch t = Input.GetTouch(i);
			if (rect.Contains(t.position) && t.phase == TouchPhase.Began)
			{
				jump = true;
			}
			if (rectslide.Contains(t.position))
			{
				if (t.phase == TouchPhase.Began)
				{
					slide = true;
				}
				if (t.phase == TouchPhase.Ended)
				{
					slide = false;
				}
			}
		}
	}
	
	public virtual void Update()
	{
		if (start != 4)
		{
			Touchcheck();
		}
		++frameCounter;
		frameCounter = frameCounter % 30;
		frameTimesArray[frameCounter] = Time.deltaTime;
		framesSum = 0;
		// The average stays 0 until 30 samples exist, so nothing moves before then. Slot 0 is
		// skipped, as it is still empty when the buffer first fills, so the sum is divided by 29.
		if (frameTimesArray.length == 30)
		{
			for (int frame = 1; frame < frameTimesArray.length; ++frame)
			{
				framesSum += RuntimeServices.UnboxSingle(frameTimesArray[frame]);
			}
		}
		// Example: 29 samples of 0.02 s sum to 0.58, giving 0.02, which replaces Time.deltaTime
		// below.
		avgFrameTime = framesSum / 29;
		if (line.enabled == true)
		{
			++seconds;
			if (seconds == 4)
			{
				line.enabled = false;
				seconds = 0;
			}
		}
		// The press that starts the run is consumed, so no jump happens in the same frame.
		if (start == 0)
		{
			vSpeed = 0;
			runSpeed = 0;
			if (jump)
			{
				start = 1;
				jump = false;
				shoot = false;
			}
		}
		if (start == 1)
		{
			if (startSoundPlayed == 0)
			{
				Playsound(6);
				startSoundPlayed = 1;
			}
			if (runSpeed != 15)
			{
				runSpeed = 15;
			}
			// Ground contact re-arms the jump and the single boost; the slide flag is applied only
			// here.
			if (controller.isGrounded)
			{
				jumpState = 1;
				jCheck = true;
				delay = 0;
				if (slide)
				{
					sliding = true;
					anim.SetInteger("sliding", 1);
				}
				else
				{
					anim.SetInteger("sliding", 0);
					sliding = false;
				}
			}
			if (!controller.isGrounded)
			{
				if (pause != 0)
				{
					pause = 0;
				}
				jumpState = 2;
				if (delay <= 2)
				{
					++delay;
				}
			}
			// A grounded press gives vSpeed 19 and clears jump so the airborne branch cannot also
			// fire. Later in the air, a press boosts to 28.5 once, provided delay has reached 3.
			if (jump)
			{
				if (jumpState == 1)
				{
					vSpeed = jumpSpeed;
					jump = false;
					delay = 3;
				}
				if (jumpState == 2)
				{
					if (RuntimeServices.ToBool(jCheck))
					{
						if (delay == 3)
						{
							Playsound(1);
							anim.SetBool("rocket", true);
							vSpeed = jumpSpeed * 1.5f;
							jCheck = false;
							jump = false;
						}
					}
				}
			}
		}
		if (start == 2)
		{
			runSpeed = 0;
		}
		if (start == 4)
		{
			vSpeed = 0;
			runSpeed = 0;
			jump = false;
			shoot = false;
		}
		if (start == 5)
		{
			vSpeed = -5;
			runSpeed = 0;
			jump = false;
			shoot = false;
		}
		// Gravity applies only while vSpeed is at least -20, levelling falls near that speed. At
		// 60 fps, about 1 is removed per frame, so a jump of 19 peaks after roughly 19 frames.
		if (!(vSpeed < -20) && start != 4)
		{
			vSpeed -= grav * avgFrameTime;
		}
		vel.y = vSpeed;
		vel.x = runSpeed;
		controller.Move(vel * avgFrameTime);
	}
	
	/// <summary>
	/// In GUI space y grows downward, so height * 3.1 is the bottom strip. The jump and slide
	/// buttons are visual only, since Touchcheck reads the presses; the jump slot shows the boost
	/// style while delay is 3.
	/// </summary>
	public virtual void OnGUI()
	{
		if (start == 0)
		{
			if (GUI.Button(new Rect(side * 0.1f, height * 0.1f, side * 1, height * 0.8f), string.Empty, menu))
			{
				Application.LoadLevel("MainMenu");
			}
			if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), string.Empty, startbut))
			{
			}
		}
		if (start == 1)
		{
			if (delay == 3)
			{
				if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), string.Empty, boostbut))
				{
				}
			}
			else
			{
				if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), string.Empty, jumpbut))
				{
				}
			}
			if (GUI.Button(new Rect(side * 3.4f, height * 3.1f, side * 1, height * 0.8f), string.Empty, slidebut))
			{
			}
			if (GUI.Button(new Rect(side * 0.25f, height * 0.2f, side * 0.3f, height * 0.4f), string.Empty, suicidebut))
			{
				StartCoroutine(Death());
			}
		}
		if (start == 2)
		{
			// Runs on every GUI event while finished, replacing the stored unlock with levelunlock
			// whenever it is not above levelcheck.
			if (PlayerPrefs.GetInt("levelunlock6") <= levelcheck)
			{
				PlayerPrefs.SetInt("levelunlock6", levelunlock);
			}
			if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), string.Empty, nextlevel))
			{
				((Fading5) Fader.GetComponent(typeof(Fading5))).next();
				start = 4;
			}
			if (GUI.Button(new Rect(side * 0.1f, height * 0.1f, side * 1, height * 0.8f), string.Empty, menu))
			{
				Application.LoadLevel("MainMenu");
			}
		}
	}
	
	/// <summary>
	/// Mouse equivalent of Touchcheck: all flags clear on each call and are set only on a
	/// left-button press inside their rect.
	/// </summary>
	public virtual void Triggercheck()
	{
		if (jump)
		{
			jump = false;
		}
		if (shoot)
		{
			shoot = false;
		}
		if (slide)
		{
			slide = false;
		}
		if (Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition))
		{
			jump = true;
		}
		if (Input.GetMouseButtonDown(0) && rectslide.Contains(Input.mousePosition))
		{
			slide = true;
		}
		if (Input.GetMouseButtonDown(0) && rectleft.Contains(Input.mousePosition))
		{
			shoot = true;
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (start == 0)
		{
			anim.SetBool("rocket", false);
			anim.SetBool("jumping", false);
			anim.SetFloat("speed", 0);
		}
		if (start == 1)
		{
			if (controller.isGrounded)
			{
				anim.SetFloat("speed", 2f);
				anim.SetBool("rocket", false);
				anim.SetBool("jumping", false);
			}
			if (!controller.isGrounded)
			{
				anim.SetInteger("sliding", 0);
				anim.SetBool("jumping", true);
			}
		}
		if (start == 2)
		{
			anim.SetBool("winning", true);
		}
	}
	
	/// <summary>
	/// Swaps the clip on the single AudioSource and plays it, but only when the shared sound
	/// setting is 1.
	/// </summary>
	public virtual void Playsound(int audionum)
	{
		if (sounds == 1)
		{
			audio.clip = audios[audionum];
			audio.Play();
		}
	}
	
	/// <summary>
	/// start 4 takes effect at once; the Fading5 exp call follows after one second.
	/// </summary>
	public virtual IEnumerator Death()
	{
		spriteren.enabled = false;
		emitter.emit = true;
		start = 4;
		Playsound(3);
		Debug.Log("Death");
		yield return new WaitForSeconds(1);
		((Fading5) Fader.GetComponent(typeof(Fading5))).exp();
	}
	
	public virtual void Changestart()
	{
		start = 0;
	}
	
	/// <summary>
	/// Each tag is tested separately. Stop sets pause until the next airborne frame; Death and
	/// bullet go through Death; FallingDeath fades at once; Enemy bounces with vSpeed 10; Finish
	/// enters state 2.
	/// </summary>
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "Stop")
		{
			pause = 1;
			anim.SetFloat("speed", 0);
			anim.SetBool("jumping", false);
			anim.SetBool("rocket", false);
		}
		if (hit.gameObject.tag == "Death")
		{
			StartCoroutine(Death());
			hit.transform.SendMessage("Zapped", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		if (hit.gameObject.tag == "FallingDeath")
		{
			Debug.Log("FD");
			start = 4;
			((Fading5) Fader.GetComponent(typeof(Fading5))).exp();
		}
		if (hit.gameObject.tag == "bullet")
		{
			StartCoroutine(Death());
			Destroy(hit.gameObject);
		}
		if (hit.gameObject.tag == "Enemy")
		{
			Playsound(5);
			vSpeed = 10;
			anim.SetBool("rocket", false);
			hit.gameObject.SendMessage("Jumped", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		if (hit.gameObject.tag == "Finish")
		{
			Playsound(7);
			start = 2;
			finished = 1;
			anim.SetInteger("sliding", 0);
			anim.SetBool("levelfinished", true);
		}
	}
	
	/// <summary>
	/// Sends Restart, with this player as its argument, to every Enemy- or Death-tagged object,
	/// ignoring receivers that lack the method.
	/// </summary>
	public virtual void Restart()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject[] hazards = GameObject.FindGameObjectsWithTag("Death");
		for (int j = 0; j < gos.Length; ++j)
		{
			gos[j].SendMessage("Restart", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		for (int k = 0; k < hazards.Length; ++k)
		{
			hazards[k].SendMessage("Restart", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
