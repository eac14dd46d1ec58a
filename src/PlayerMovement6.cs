/*
 * Drives a side-scrolling runner: Update turns touches into jump, slide and shoot flags, steps the
 * state held in start, applies gravity and moves the CharacterController with a velocity scaled by
 * a smoothed frame time. OnGUI draws buttons over the same screen areas that the touch rects cover
 * and, after the finish, the unlock, next-level and menu controls. FixedUpdate copies the state
 * into Animator parameters. OnControllerColliderHit moves start to finished or dead, bounces off
 * enemies or blocks the laser.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class PlayerMovement6 : MonoBehaviour
{
	public float jumpSpeed;
	public float grav;
	public float vSpeed;
	public float runSpeed;
	/// <summary>
	/// State read by every per-frame method: 3 on creation, 0 after Changestart (waiting for a
	/// jump), 1 running, 2 finished, 4 dead or leaving (no input, frozen), 5 sinking at -5.
	/// </summary>
	public int start;
	public object jCheck;
	public bool jump;
	public bool slide;
	public bool sliding;
	public bool shoot;
	public int jumpState;
	/// <summary>
	/// Airborne frame count, capped at 3. The boost needs it at 3. A ground jump sets it to 3 at
	/// once, while running off a ledge takes three airborne frames to get there.
	/// </summary>
	public int delay;
	public int finished;
	/// <summary>
	/// Set by touching a Stop object and cleared on the next airborne frame; while it is set the
	/// laser cannot fire.
	/// </summary>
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
	
	public PlayerMovement6()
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
		// Touch positions count from the bottom-left, so these rects cover the bottom strip where
		// OnGUI, counting from the top, draws buttons at height * 3.1. On a 1120x640 screen, side
		// is 200 and height is 160: jump spans x 900 to 1100, slide 680 to 880 and shoot 20 to
		// 220, all at y 16 to 144.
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
	/// Jump and shoot are set only on the frame a touch begins in their rect. Slide stays set from
	/// a touch that begins in its rect until a touch ends there or no fingers remain.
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
			if (rectleft.Contains(t.position) && t.phase == TouchPhase.Began)
			{
				shoot = true;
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
		// Until 30 entries exist the sum stays 0, so avgFrameTime is 0 and the player does not
		// move at all. Slot 0 is skipped, as it is still empty when the buffer first fills, so the
		// sum of the other 29 samples is divided by 29.
		if (frameTimesArray.length == 30)
		{
			for (int frame = 1; frame < frameTimesArray.length; ++frame)
			{
				framesSum += RuntimeServices.UnboxSingle(frameTimesArray[frame]);
			}
		}
		// Example: 29 samples of 0.02 s sum to 0.58, giving 0.02, which stands in for
		// Time.deltaTime in both gravity and movement.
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
		// The first press starts the run and is consumed, so the character does not also jump in
		// the same frame.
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
			// Landing re-arms jumping and the single boost; slide input only takes effect on the
			// ground.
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
			// A grounded press sets vSpeed to 19 and clears jump, so the airborne branch cannot
			// also fire. An airborne press boosts to 19 * 1.5 = 28.5, once per airtime and only
			// when delay is 3.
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
			// The ray is 30 long along forwardDirection and starts one unit lower while sliding. A
			// hit draws the laser to the hit's x at gun height and sends Zapped; a miss draws it
			// 30 units ahead. The line stays on for four Update calls, counted in seconds.
			if (shoot && pause == 0)
			{
				RaycastHit hit = default(RaycastHit);
				Playsound(0);
				if (!sliding)
				{
					if (Physics.Raycast(transform.position, (Vector3) forwardDirection, out hit, 30))
					{
						line.SetPosition(0, gun.transform.position);
						line.SetPosition(1, new Vector2(hit.point.x, gun.transform.position.y));
						line.enabled = true;
						Debug.Log("Laser");
						hit.transform.SendMessage("Zapped", gameObject, SendMessageOptions.DontRequireReceiver);
						Playsound(4);
					}
					else
					{
						line.SetPosition(0, gun.transform.position);
						line.SetPosition(1, new Vector2(gun.transform.position.x + 30, gun.transform.position.y));
						line.enabled = true;
					}
				}
				if (sliding)
				{
					if (Physics.Raycast(new Vector2(transform.position.x, transform.position.y - 1), (Vector3) forwardDirection, out hit, 30))
					{
						line.SetPosition(0, gun.transform.position);
						line.SetPosition(1, new Vector2(hit.point.x, gun.transform.position.y));
						line.enabled = true;
						Debug.Log("Laser");
						hit.transform.SendMessage("Zapped", gameObject, SendMessageOptions.DontRequireReceiver);
						Playsound(4);
					}
					else
					{
						line.SetPosition(0, gun.transform.position);
						line.SetPosition(1, new Vector2(gun.transform.position.x + 30, gun.transform.position.y));
						line.enabled = true;
					}
				}
				shoot = false;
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
		// Gravity stops once vSpeed drops below -20, so falls level off near -20. At 60 fps, grav
		// 60 takes about 1 per frame, so a jump of 19 rises for about 19 frames. State 4 keeps
		// vSpeed at 0.
		if (!(vSpeed < -20) && start != 4)
		{
			vSpeed -= grav * avgFrameTime;
		}
		vel.y = vSpeed;
		vel.x = runSpeed;
		controller.Move(vel * avgFrameTime);
	}
	
	/// <summary>
	/// The jump, shoot, slide and start buttons only draw; their presses are read by Touchcheck.
	/// The jump slot shows the boost style while delay is 3.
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
			if (GUI.Button(new Rect(side * 0.1f, height * 3.1f, side * 1, height * 0.8f), string.Empty, shootbut))
			{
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
			// Checked on every GUI event while finished: the stored unlock value becomes
			// levelunlock whenever it is not above levelcheck.
			if (PlayerPrefs.GetInt("levelunlock5") <= levelcheck)
			{
				PlayerPrefs.SetInt("levelunlock5", levelunlock);
			}
			if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), string.Empty, nextlevel))
			{
				((Fading) Fader.GetComponent(typeof(Fading))).next();
				start = 4;
			}
			if (GUI.Button(new Rect(side * 0.1f, height * 0.1f, side * 1, height * 0.8f), string.Empty, menu))
			{
				Application.LoadLevel("MainMenu");
			}
		}
	}
	
	/// <summary>
	/// Mouse counterpart of Touchcheck: every call clears all flags, then sets each one only on a
	/// left-button press inside its rect, so slide lasts a single frame.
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
	/// Plays only when the shared sound setting read in Start is 1. It reuses one AudioSource, so a
	/// new clip cuts off the current one.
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
	/// Freezes the player through start 4 at once, then waits one second before calling exp on the
	/// Fading component found by the Fade tag.
	/// </summary>
	public virtual IEnumerator Death()
	{
		spriteren.enabled = false;
		emitter.emit = true;
		start = 4;
		Playsound(3);
		Debug.Log("Death");
		yield return new WaitForSeconds(1);
		((Fading) Fader.GetComponent(typeof(Fading))).exp();
	}
	
	public virtual void Changestart()
	{
		start = 0;
	}
	
	/// <summary>
	/// Tags are checked independently. Death and bullet kill through Death; FallingDeath freezes
	/// and fades with no delay; Enemy bounces the player with vSpeed 10 and sends Jumped; Finish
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
			((Fading) Fader.GetComponent(typeof(Fading))).exp();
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
	/// Sends Restart, with this object as its argument, to every object tagged Enemy or Death;
	/// receivers without that method are ignored.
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
