/*
 * Drives a side-scrolling runner: Update reads taps through Triggercheck, advances a three-stage
 * state held in start (0 waiting, 1 running, 2 finished), applies jumps, a one-time mid-air boost,
 * gravity and a laser raycast, then moves the CharacterController. FixedUpdate mirrors the same
 * state into Animator parameters, OnGUI draws the on-screen buttons over the tap regions, and
 * OnControllerColliderHit switches state on tagged collisions. The delay counter is shared by
 * Update, FixedUpdate and OnGUI, so changing its limits affects jumping, animation and which
 * button is drawn.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PlayerMovement4 : MonoBehaviour
{
	public float jumpSpeed;
	public float grav;
	public float vSpeed;
	public float runSpeed;
	public int start;
	public object jCheck;
	public bool jump;
	public bool shoot;
	public int JumpState;
	public int delay;
	public int finished;
	public int levelcheck;
	public int levelunlock;
	public string level;
	private Vector3 vel;
	public Animator anim;
	public AudioClip[] audios;
	public CharacterController controller;
	public GUIStyle menu;
	public GUIStyle nextlevel;
	public GUIStyle levelcompleted;
	public GUIStyle jumpbut;
	public GUIStyle shootbut;
	public GUIStyle startbut;
	public GUIStyle boostbut;
	public GUIStyle textStyle;
	public Vector3 forward;
	public int seconds;
	public object ForwardDirection;
	public object down;
	public Rect rect;
	public Rect rectleft;
	public Transform Laser;
	public Transform GunMuzzle;
	public int side;
	public int height;
	public int frameCounter;
	public UnityScript.Lang.Array frameTimesArray;
	public float framesSum;
	public float avgFrameTime;
	public LineRenderer line;
	[NonSerialized]
	public static int sounds;
	public int StartSoundPlayed;

	public PlayerMovement4()
	{
		jumpSpeed = 19;
		grav = 60;
		level = string.Empty;
		vel = Vector3.zero;
	}

	public virtual void Awake()
	{
		// Awake must run before Update, which uses controller, line and the tap rectangles built
		// here.
		anim = (Animator)GetComponent(typeof(Animator));
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		forward = transform.TransformDirection(Vector3.right);
		ForwardDirection = transform.TransformDirection(Vector3.right);
		down = transform.TransformDirection(Vector3.down);
		// The screen is split into 32 columns and 4 rows; at 1280x720, side is 40 and height is
		// 180, so rect becomes (1000, 36, 240, 144).
		side = Screen.width / 32;
		height = Screen.height / 4;
		// These rectangles use Input.mousePosition coordinates, with the origin at the bottom
		// left, so y 0.2h to 1h matches the GUI buttons drawn at y 3h from the top.
		rect = new Rect(side * 25, height * 0.2f, side * 6, height * 0.8f);
		rectleft = new Rect(side, height * 0.2f, side * 6, height * 0.8f);
		frameTimesArray = new UnityScript.Lang.Array();
		line = (LineRenderer)GetComponent(typeof(LineRenderer));
		sounds = PlayerPrefs.GetInt("soundson", 1);
	}

	public virtual void Update()
	{
		Triggercheck();
		frameCounter++;
		frameCounter = frameCounter % 20;
		// The array grows as indices are written, so it reaches 20 entries only once frameCounter
		// has hit 19; until then avgFrameTime stays 0 and the player does not move.
		frameTimesArray[frameCounter] = Time.deltaTime;
		framesSum = 0;

		if (frameTimesArray.length == 20)
		{
			// Sums slots 1 to 19, which is why the total is divided by 19.
			for (int i = 1; i < frameTimesArray.length; i++)
			{
				framesSum += RuntimeServices.UnboxSingle(frameTimesArray[i]);
			}
		}

		avgFrameTime = framesSum / 19;

		if (line.enabled == true)
		{
			seconds++;

			// The laser line stays visible for 10 Update frames after a shot.
			if (seconds == 10)
			{
				line.enabled = false;
				seconds = 0;
			}
		}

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
			if (StartSoundPlayed == 0)
			{
				Playsound(6);
				StartSoundPlayed = 1;
			}

			runSpeed = 14;

			// Touching ground resets the jump so another jump and boost are available.
			if (controller.isGrounded)
			{
				JumpState = 1;
				jCheck = true;
				delay = 0;
			}

			if (!controller.isGrounded)
			{
				JumpState = 2;

				// Falling without jumping lets delay climb to 13 after about 13 frames, which then
				// permits the boost.
				if (delay <= 12)
				{
					delay++;
				}
			}

			if (jump)
			{
				if (JumpState == 1)
				{
					vSpeed = jumpSpeed;
					jump = false;
					// Setting delay straight to 13 makes the boost available immediately after a
					// grounded jump.
					delay = 13;
				}

				// The boost fires once per airborne spell, because jCheck is cleared here and only
				// reset on landing; with jumpSpeed 19 it gives 28.5.
				if (JumpState == 2 && RuntimeServices.ToBool(jCheck) && delay == 13)
				{
					Playsound(1);
					anim.SetBool("rocket", true);
					vSpeed = jumpSpeed * 1.5f;
					jCheck = false;
					jump = false;
				}
			}

			if (shoot)
			{
				RaycastHit hit = default(RaycastHit);
				Playsound(0);
				if (Physics.Raycast(transform.position, (Vector3)ForwardDirection, out hit, 30, 2048))
				{
					line.SetPosition(0, GunMuzzle.transform.position);
					line.SetPosition(1, new Vector2(hit.point.x, GunMuzzle.transform.position.y));
					line.enabled = true;
					print("Laser");
					hit.transform.SendMessage("Zapped", gameObject, SendMessageOptions.DontRequireReceiver);
					Playsound(4);
				}
				else
				{
					line.SetPosition(0, GunMuzzle.transform.position);
					line.SetPosition(1, new Vector2(GunMuzzle.transform.position.x + 30, GunMuzzle.transform.position.y));
					line.enabled = true;
				}

				shoot = false;
			}
		}

		if (start == 2)
		{
			runSpeed = 0;
		}

		// Gravity is only applied while vSpeed is at or above -20, so falling speed stops just
		// under -20.
		if (vSpeed >= -20)
		{
			vSpeed -= grav * avgFrameTime;
		}

		vel.y = vSpeed;
		vel.x = runSpeed;
		// Velocity is scaled by the averaged frame time rather than this frame's deltaTime.
		controller.Move(vel * avgFrameTime);
	}

	public virtual void OnGUI()
	{
		if (start == 0)
		{
			if (GUI.Button(new Rect(side, height * 0.2f, side * 6, height * 0.8f), string.Empty, menu))
			{
				Application.LoadLevel("MainMenu");
			}

			if (GUI.Button(new Rect(side * 25, height * 3, side * 6, height * 0.8f), string.Empty, startbut))
			{
			}
		}

		if (start == 1)
		{
			// When delay is 13, the right-hand button is drawn in its boost style.
			if (delay == 13)
			{
				if (GUI.Button(new Rect(side * 25, height * 3, side * 6, height * 0.8f), string.Empty, boostbut))
				{
				}
			}
			else if (GUI.Button(new Rect(side * 25, height * 3, side * 6, height * 0.8f), string.Empty, jumpbut))
			{
			}

			if (GUI.Button(new Rect(side, height * 3, side * 6, height * 0.8f), string.Empty, shootbut))
			{
			}
		}

		if (start == 2)
		{
			// Runs on every OnGUI call while finished, storing levelunlock whenever the saved
			// value is at or below levelcheck.
			if (PlayerPrefs.GetInt("levelunlock3") <= levelcheck)
			{
				PlayerPrefs.SetInt("levelunlock3", levelunlock);
			}

			if (GUI.Button(new Rect(side * 18, height * 1, side * 12, height * 2), string.Empty, nextlevel))
			{
				Application.LoadLevel(Application.loadedLevel + 1);
			}

			if (GUI.Button(new Rect(side, height * 0.2f, side * 6, height * 0.6f), string.Empty, menu))
			{
				Application.LoadLevel("MainMenu");
			}
		}
	}

	public virtual void Triggercheck()
	{
		// Clearing jump first means a tap only counts in the Update where it happened.
		if (jump)
		{
			jump = false;
		}

		if (Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition))
		{
			jump = true;
		}

		if (Input.GetMouseButtonDown(0) && rectleft.Contains(Input.mousePosition))
		{
			shoot = true;
		}
	}

	public virtual void Playsound(int audionum)
	{
		// sounds comes from the soundson preference read in Awake, defaulting to 1.
		if (sounds == 1)
		{
			audio.clip = audios[audionum];
			audio.Play();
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
				anim.SetBool("jumping", true);

				// This shares the delay counter with Update, so it also advances delay while
				// airborne.
				if (delay <= 4)
				{
					delay++;
				}
			}
		}

		if (start == 2)
		{
			if (controller.isGrounded)
			{
				anim.SetFloat("speed", 0);
				anim.SetBool("rocket", false);
				anim.SetBool("jumping", false);
			}

			if (!controller.isGrounded)
			{
				anim.SetBool("rocket", true);
				anim.SetBool("jumping", true);
			}
		}
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "Stop")
		{
			anim.SetFloat("speed", 0);
			anim.SetBool("jumping", false);
			anim.SetBool("rocket", false);
		}

		// Death returns to the waiting state at a fixed spawn point and lets StartSoundPlayed
		// replay the start sound.
		if (hit.gameObject.tag == "Death")
		{
			StartSoundPlayed = 0;
			Playsound(3);
			print("Death");
			start = 0;
			transform.position = new Vector3(2, 6, 0);
			anim.SetFloat("speed", 0);
			anim.SetBool("jumping", false);
			anim.SetBool("rocket", false);
			runSpeed = 0;
			Restart();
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
			// State 2 stops running in Update and shows the next-level and menu buttons in OnGUI.
			start = 2;
			finished = 1;
			anim.SetBool("levelfinished", true);
		}
	}

	public virtual void Restart()
	{
		// Broadcasts a reset to every object tagged Enemy or Button; receivers without the handler
		// are skipped.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");

		for (int i = 0; i < gos.Length; i++)
		{
			gos[i].SendMessage("Restart", gameObject, SendMessageOptions.DontRequireReceiver);
		}

		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].SendMessage("CloseDoor", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
