using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Player controller for a runner level; the character runs on its own and on-screen buttons drive
/// start, jump, boost, slide, laser and give-up. Flow is driven by start: 3 idle until Changestart,
/// 0 waiting for a first jump tap, 1 running, 2 finished, 4 dead or leaving (input off, no
/// gravity), 5 sinking at -5.
/// </summary>
[System.Serializable]
public class PlayerMovement6 : MonoBehaviour
{
	public float jumpSpeed;
	public float grav;
	public float vSpeed;
	public float runSpeed;
	/// <summary>
	/// Run state; see the class comment. Begins at 3, so nothing moves until Changestart sets it to
	/// 0.
	/// </summary>
	public int start;
	/// <summary>
	/// Held as object and read back with RuntimeServices.ToBool; true while the mid-air boost is
	/// still available.
	/// </summary>
	public object jCheck;
	public bool jump;
	public bool slide;
	public bool sliding;
	public bool shoot;
	/// <summary>
	/// 1 on the ground, 2 in the air; picks between a normal jump and a boost.
	/// </summary>
	public int jumpState;
	/// <summary>
	/// Counts airborne frames up to 3; a boost is only allowed at 3, and a ground jump sets it
	/// straight to 3. OnGUI also shows the boost button at 3.
	/// </summary>
	public int delay;
	public int finished;
	/// <summary>
	/// Set to 1 by a "Stop" hit and cleared on leaving the ground; the laser cannot fire while it
	/// is 1.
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
		jumpSpeed = (float) 19;
		grav = (float) 60;
		start = 3;
		level = string.Empty;
		vel = Vector3.zero;
	}
	
	public virtual void Start()
	{
		anim = ((Animator) (GetComponent(typeof(Animator))) );
		controller = ((CharacterController) (GetComponent(typeof(CharacterController))) );
		forward = transform.TransformDirection(Vector3.right);
		forwardDirection = transform.TransformDirection(Vector3.right);
		down = transform.TransformDirection(Vector3.down);
		// The screen is cut into columns of width/5.6 and rows of height/4. For example, 1120x640
		// gives side 200 and height 160.
		side = (int) ((float) Screen.width / (float) 5.6);
		height = (int) ((float) Screen.height / (float) 4);
		// Jump zone at column 4.5 and y = 0.1 rows. Touch and mouse coordinates start at the
		// bottom, so this matches the GUI button drawn at 3.1 rows from the top.
		rect = new Rect((float) ((float) ((int) side) * (float) 4.5), (float) ((float) height * (float) 0.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8));
		// Slide zone at column 3.4, in the same bottom band as the slide button.
		rectslide = new Rect((float) ((float) ((int) side) * (float) 3.4), (float) ((float) height * (float) 0.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8));
		// Laser zone at the left edge, matching the shoot button.
		rectleft = new Rect((float) ((float) ((int) side) * (float) 0.1), (float) ((float) height * (float) 0.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8));
		frameTimesArray = new UnityScript.Lang.Array();
		line = ((LineRenderer) (GetComponent(typeof(LineRenderer))) );
		sounds = PlayerPrefs.GetInt("soundson", 1);
		emitter = ((ParticleEmitter) (GetComponent(typeof(ParticleEmitter))) );
		spriteren = ((SpriteRenderer) (GetComponent(typeof(SpriteRenderer))) );
		Fader = ((GameObject) (GameObject.FindGameObjectWithTag("Fade")) );
	}
	
	/// <summary>
	/// Reads touches into the jump, slide and shoot flags. Jump and shoot are cleared every frame
	/// so one tap acts only once; slide holds from Began to Ended, or until no touches remain.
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
		if ((int) tapCount == 0 && slide)
		{
			slide = false;
		}
		for (int i = 0; i < tapCount; ++i)
		{
			Touch t = Input.GetTouch(i);
			if (rect.Contains(t.position) && (int) t.phase == (int) TouchPhase.Began)
			{
				jump = true;
			}
			if (rectslide.Contains(t.position))
			{
				if ((int) t.phase == (int) TouchPhase.Began)
				{
					slide = true;
				}
				if ((int) t.phase == (int) TouchPhase.Ended)
				{
					slide = false;
				}
			}
			if (rectleft.Contains(t.position) && (int) t.phase == (int) TouchPhase.Began)
			{
				shoot = true;
			}
		}
	}
	
	public virtual void Update()
	{
		// No input is read once dead or leaving, so a late tap cannot restart the run.
		if ((int) start != 4)
		{
			Touchcheck();
		}
		// Ring buffer of the last 30 frame times, used to smooth the movement step.
		++frameCounter;
		frameCounter = (int) ((int) frameCounter % (int) 30);
		frameTimesArray[frameCounter] = Time.deltaTime;
		framesSum = 0;
		// Until 30 entries exist the sum stays 0, so avgFrameTime is 0 and the player does not
		// move at all. Slot 0 is skipped, as it is still empty when the buffer first fills, so the
		// sum of the other 29 samples is divided by 29.
		if ((int) frameTimesArray.length == (int) 30)
		{
			for (int frame = 1; frame < frameTimesArray.length; ++frame)
			{
				float t = RuntimeServices.UnboxSingle(frameTimesArray[frame]);
				framesSum += t;
			}
		}
		avgFrameTime = (float) ((float) framesSum / (float) 29);
		if (line.enabled == true)
		{
			// The laser line shows for 4 frames, not seconds.
			++seconds;
			if ((int) seconds == (int) 4)
			{
				line.enabled = false;
				seconds = (int) 0;
			}
		}
		if ((int) start == (int) 0)
		{
			vSpeed = (float) 0;
			runSpeed = (float) 0;
			// In the waiting state, a tap on the jump zone starts the run and is used up here, so
			// it does not also jump.
			if (jump)
			{
				start = (int) 1;
				jump = false;
				shoot = false;
			}
		}
		if ((int) start == (int) 1)
		{
			if ((int) startSoundPlayed == (int) 0)
			{
				Playsound(6);
				startSoundPlayed = (int) 1;
			}
			if (runSpeed != 15)
			{
				runSpeed = (float) 15;
			}
			// Landing resets the jump and boost state; slide is only applied while grounded.
			if (controller.isGrounded)
			{
				jumpState = (int) 1;
				jCheck = true;
				delay = (int) 0;
				if (slide)
				{
					sliding = true;
					anim.SetInteger("sliding", (int) 1);
				}
				else
				{
					anim.SetInteger("sliding", (int) 0);
					sliding = false;
				}
			}
			if (!controller.isGrounded)
			{
				// Leaving the ground clears a Stop pause so running and shooting can resume.
				if ((int) pause != (int) 0)
				{
					pause = (int) 0;
				}
				jumpState = (int) 2;
				if ((int) delay <= (int) 2)
				{
					++delay;
				}
			}
			// A grounded jump gives jumpSpeed (19). In the air, one boost gives 1.5 times that
			// (28.5) and is only allowed once delay reaches 3.
			if (jump)
			{
				if ((int) jumpState == (int) 1)
				{
					vSpeed = (float) jumpSpeed;
					jump = false;
					delay = (int) 3;
				}
				if ((int) jumpState == (int) 2)
				{
					if (RuntimeServices.ToBool(jCheck))
					{
						if ((int) delay == (int) 3)
						{
							Playsound(1);
							anim.SetBool("rocket", true);
							vSpeed = (float) ((float) jumpSpeed * (float) 1.5);
							jCheck = false;
							jump = false;
						}
					}
				}
			}
			if (shoot && (int) pause == (int) 0)
			{
				RaycastHit hit = (RaycastHit) default(RaycastHit);
				Playsound(0);
				// Standing shots cast from the body centre; sliding shots cast one unit lower to
				// hit low targets. Both reach 30 units.
				if (!sliding)
				{
					if (Physics.Raycast(transform.position, ((Vector3) forwardDirection), out hit, (float) 30))
					{
						line.SetPosition(0, gun.transform.position);
						// The beam end is kept at gun height so the line stays horizontal even
						// when the hit point is lower.
						line.SetPosition(1, new Vector2(((RaycastHit) hit).point.x, gun.transform.position.y));
						line.enabled = true;
						Debug.Log("Laser");
						((RaycastHit) hit).transform.SendMessage("Zapped", gameObject, SendMessageOptions.DontRequireReceiver);
						Playsound(4);
					}
					else
					{
						line.SetPosition(0, gun.transform.position);
						line.SetPosition(1, new Vector2((float) ((float) gun.transform.position.x + (float) 30), gun.transform.position.y));
						line.enabled = true;
					}
				}
				if (sliding)
				{
					if (Physics.Raycast(new Vector2(transform.position.x, (float) ((float) transform.position.y - (float) 1)), ((Vector3) forwardDirection), out hit, (float) 30))
					{
						line.SetPosition(0, gun.transform.position);
						line.SetPosition(1, new Vector2(((RaycastHit) hit).point.x, gun.transform.position.y));
						line.enabled = true;
						Debug.Log("Laser");
						((RaycastHit) hit).transform.SendMessage("Zapped", gameObject, SendMessageOptions.DontRequireReceiver);
						Playsound(4);
					}
					else
					{
						line.SetPosition(0, gun.transform.position);
						line.SetPosition(1, new Vector2((float) ((float) gun.transform.position.x + (float) 30), gun.transform.position.y));
						line.enabled = true;
					}
				}
				// Cleared after handling so a single tap fires only once.
				shoot = false;
			}
		}
		if ((int) start == (int) 2)
		{
			runSpeed = (float) 0;
		}
		if ((int) start == (int) 4)
		{
			vSpeed = (float) 0;
			runSpeed = (float) 0;
			jump = false;
			shoot = false;
		}
		if ((int) start == (int) 5)
		{
			vSpeed = (float) -5;
			runSpeed = (float) 0;
			jump = false;
			shoot = false;
		}
		// Gravity stops once vSpeed goes below -20, which caps the fall speed. In state 4 the
		// player hangs still.
		if (!(vSpeed < -20) && (int) start != 4)
		{
			vSpeed -= grav * avgFrameTime;
		}
		vel.y = vSpeed;
		vel.x = runSpeed;
		// Speeds are in units per second, scaled by the averaged frame time rather than this
		// frame's deltaTime.
		controller.Move(vel * avgFrameTime);
	}
	
	public virtual void OnGUI()
	{
		if ((int) start == 0)
		{
			if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 0.1), (float) ((float) height * (float) 0.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8)), string.Empty, menu))
			{
				Application.LoadLevel("MainMenu");
			}
			// These buttons are only drawn; the matching touch zones in Touchcheck do the work.
			// The start button at the bottom sits over the rect jump zone.
			if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 4.5), (float) ((float) height * (float) 3.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8)), string.Empty, startbut))
			{
			}
		}
		if ((int) start == 1)
		{
			if ((int) delay == (int) 3)
			{
				if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 4.5), (float) ((float) height * (float) 3.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8)), string.Empty, boostbut))
				{
				}
			}
			else
			{
				if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 4.5), (float) ((float) height * (float) 3.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8)), string.Empty, jumpbut))
				{
				}
			}
			if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 0.1), (float) ((float) height * (float) 3.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8)), string.Empty, shootbut))
			{
			}
			if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 3.4), (float) ((float) height * (float) 3.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8)), string.Empty, slidebut))
			{
			}
			// A small give-up button in the top-left corner that kills the player at once.
			if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 0.25), (float) ((float) height * (float) 0.2), (float) ((float) ((int) side) * (float) 0.3), (float) ((float) ((int) height) * (float) 0.4)), string.Empty, suicidebut))
			{
				StartCoroutine(Death());
			}
		}
		if ((int) start == 2)
		{
			// Writes the unlock only when the stored value is no higher than levelcheck, so an
			// unlock already further along is not lowered.
			int rk = (int) PlayerPrefs.GetInt("levelunlock5");
			if ((int) rk <= (int) levelcheck)
			{
				PlayerPrefs.SetInt("levelunlock5", (int) levelunlock);
			}
			if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 4.5), (float) ((float) height * (float) 3.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8)), string.Empty, nextlevel))
			{
				((Fading) Fader.GetComponent(typeof(Fading))).next();
				// Goes to state 4 so input and motion stop while the fader runs.
				start = (int) 4;
			}
			if (GUI.Button(new Rect((float) ((float) ((int) side) * (float) 0.1), (float) ((float) height * (float) 0.1), (float) ((int) ((int) side) * (int) 1), (float) ((float) ((int) height) * (float) 0.8)), string.Empty, menu))
			{
				Application.LoadLevel("MainMenu");
			}
		}
	}
	
	/// <summary>
	/// Mouse version of Touchcheck. It is not called from this class.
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
	
	/// <summary>
	/// Drives the animator from the run state on the physics step.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if ((int) start == (int) 0)
		{
			anim.SetBool("rocket", false);
			anim.SetBool("jumping", false);
			anim.SetFloat("speed", (float) 0);
		}
		if ((int) start == (int) 1)
		{
			if (controller.isGrounded)
			{
				anim.SetFloat("speed", (float) (double) (float) 2);
				anim.SetBool("rocket", false);
				anim.SetBool("jumping", false);
			}
			if (!controller.isGrounded)
			{
				anim.SetInteger("sliding", 0);
				anim.SetBool("jumping", true);
			}
		}
		if ((int) start == (int) 2)
		{
			anim.SetBool("winning", true);
		}
	}
	
	/// <summary>
	/// audionum indexes audios; indices 0 to 7 are used here, so the array needs at least 8 clips.
	/// </summary>
	public virtual void Playsound(int audionum)
	{
		if ((int) sounds == (int) 1)
		{
			audio.clip = audios[audionum];
			audio.Play();
		}
	}
	
	/// <summary>
	/// Hides the sprite, starts the particle burst and freezes the player, then after one second
	/// asks the fader to end the level.
	/// </summary>
	public virtual IEnumerator Death()
	{
		spriteren.enabled = false;
		emitter.emit = true;
		start = (int) 4;
		Playsound(3);
		Debug.Log("Death");
		yield return new WaitForSeconds((float) 1);
		((Fading) Fader.GetComponent(typeof(Fading))).exp();
	}
	
	public virtual void Changestart()
	{
		start = (int) 0;
	}
	
	/// <summary>
	/// Handles contact with tagged objects. Each tag is checked separately, so an object with one
	/// tag triggers one branch.
	/// </summary>
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.tag == "Stop")
		{
			pause = (int) 1;
			anim.SetFloat("speed", (float) 0);
			anim.SetBool("jumping", false);
			anim.SetBool("rocket", false);
		}
		if (hit.gameObject.tag == "Death")
		{
			StartCoroutine(Death());
			((Transform) hit.transform).SendMessage("Zapped", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		if (hit.gameObject.tag == "FallingDeath")
		{
			Debug.Log("FD");
			// A fall death skips the death effect and fades out at once.
			start = (int) 4;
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
			// Stomping an enemy gives a small bounce of 10 and tells the enemy it was "Jumped".
			vSpeed = (float) 10;
			anim.SetBool("rocket", false);
			hit.gameObject.SendMessage("Jumped", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		if (hit.gameObject.tag == "Finish")
		{
			Playsound(7);
			// Finishing stops the run; OnGUI then saves the unlock and shows the next-level and
			// menu buttons.
			start = (int) 2;
			finished = (int) 1;
			anim.SetInteger("sliding", (int) 0);
			anim.SetBool("levelfinished", true);
		}
	}
	
	/// <summary>
	/// Sends "Restart" to every "Enemy" and "Death" object. An empty search just sends nothing.
	/// </summary>
	public virtual void Restart()
	{
		GameObject[] Enemy = (GameObject[]) (null);
		GameObject[] Red = (GameObject[]) (null);
		Enemy = (GameObject[]) GameObject.FindGameObjectsWithTag("Enemy");
		Red = (GameObject[]) GameObject.FindGameObjectsWithTag("Death");
		for (int j = 0; j < Enemy.Length; ++j)
		{
			Enemy[j].SendMessage("Restart", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		for (int k = 0; k < Red.Length; ++k)
		{
			Red[k].SendMessage("Restart", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
