/*
 * Drives a side-scrolling player through a state machine held in start: 5 falls slowly with input
 * ignored, 0 waits for a tap, 1 runs, jumps, boosts and shoots, 2 has finished the level, and 4 is
 * dead. Each Update turns new touches into one-frame jump and shoot flags, averages recent frame
 * times, applies the current state, then gravity, then CharacterController.Move. OnGUI draws the
 * on-screen buttons and stores level progress. FixedUpdate mirrors the state into Animator
 * parameters, and collisions with tagged objects switch states.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class PlayerMovement2 : MonoBehaviour {
	private float jumpSpeed = 19;
	private float grav = 60;
	private float vSpeed;
	private float runSpeed;
	/// <summary>
	/// State code read by Update, OnGUI and FixedUpdate; it starts at 5, and only Changestart moves
	/// it to 0.
	/// </summary>
	private int start  = 5;
	/// <summary>
	/// Boxed bool that is true while the single mid-air boost is still available; it is set back to
	/// true on every grounded running frame.
	/// </summary>
	private object jCheck;
	private bool jump;
	private bool shoot;
	/// <summary>
	/// 1 on grounded frames and 2 on airborne frames, recomputed on every running frame.
	/// </summary>
	private int jumpState;
	/// <summary>
	/// Counts airborne frames, capped at 5; the boost needs exactly 5. A ground jump sets it
	/// straight to 5, so the boost is ready on the first airborne frame.
	/// </summary>
	private int delay;
	private int finished;
	/// <summary>
	/// Set to 1 by touching a Stop object and cleared on any airborne frame; shooting is blocked
	/// while it is 1.
	/// </summary>
	private int pause;
    public AudioClip[] audios;
	public int levelcheck;
	public int levelunlock;
	public string level = "";
	private Vector3 vel = Vector3.zero;
	private Animator anim;
	private CharacterController controller;
	private ParticleEmitter emitter;
	private SpriteRenderer spriteren;
	private GameObject Fader;
    public GUIStyle menu;
    public GUIStyle nextlevel;
	public GUIStyle levelcompleted;
	public GUIStyle jumpbut;
	public GUIStyle shootbut;
	public GUIStyle startbut;
	public GUIStyle boostbut;
    public GUIStyle suicidebut;
	private Vector3 forward;
	private int seconds;
	public GUIStyle textStyle;
	/// <summary>
	/// World direction of local right, taken once in Awake and used as the laser ray direction.
	/// </summary>
	private object fwd;
	private object down;
	private Rect rect;	
	private Rect rectleft;	
	public Transform Laser;
	public Transform gun;
	private int side;
	private int height;
	private int frameCounter; 
	/// <summary>
	/// Ring of the last 30 Time.deltaTime values, indexed by frameCounter.
	/// </summary>
	private Array frameTimesArray;
	private float framesSum;
	private float avgFrameTime;
	private LineRenderer line;
    [System.NonSerialized]
	public static int sounds;
	private int startSoundPlayed;
	/// <summary>
	/// Bit for layer 11, so the laser ray only hits colliders on that layer.
	/// </summary>
	public int layerMask = 1 << 11;
	
	public void Awake() {
        anim = (Animator)GetComponent(typeof(Animator));
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        forward = transform.TransformDirection(Vector3.right);
        fwd = transform.TransformDirection(Vector3.right);
        down = transform.TransformDirection(Vector3.down);
        // The screen is split into 5.6 columns and 4 rows; for example, 1120x640 gives side 200
        // and height 160.
        side = (int)(Screen.width / 5.6f);
        height = Screen.height / 4;
		// Touch areas in screen coordinates, whose origin is bottom-left. rect is the lower-right
		// jump area and rectleft the lower-left shoot area; with side 200 and height 160, rect
		// spans x 900 to 1100 and y 16 to 144.
		rect = new Rect(side * 4.5f, height * 0.1f, side * 1, height * 0.8f);
		rectleft = new Rect(side * 0.1f, height * 0.1f, side * 1, height * 0.8f);
		frameTimesArray = new Array();
        line = (LineRenderer)GetComponent(typeof(LineRenderer));
		sounds = PlayerPrefs.GetInt("soundson", 1);
        emitter = (ParticleEmitter)GetComponent(typeof(ParticleEmitter));
        spriteren = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		Fader = GameObject.FindGameObjectWithTag("Fade");	
		}
		
	/// <summary>
	/// Both flags are cleared first and then set only by a touch that began this frame inside the
	/// matching area, so a held finger does not repeat the action.
	/// </summary>
	public void Touchcheck() {
		if (jump == true)
			jump = false;
		if (shoot == true)
			shoot = false;
		int touchcount = Input.touchCount;
		for (int i = 0; i < touchcount; i++) {
		Touch touch = Input.GetTouch(i);
		if (rect.Contains(touch.position) && touch.phase == TouchPhase.Began)
			jump = true;
		if (rectleft.Contains(touch.position) && touch.phase == TouchPhase.Began)
			shoot = true;
		}
		}		

	public void Update () {
		Touchcheck();
		// This if guards only the increment; the averaging below runs in every state.
		if (start != 4)
			frameCounter += 1;
			// Keeps the index between 0 and 29, so each frame overwrites the oldest slot.
			frameCounter = frameCounter % 30;  
			frameTimesArray[frameCounter] = Time.deltaTime;     
			framesSum = 0;
			// Until 30 entries exist, the sum stays 0, so avgFrameTime is 0 and neither gravity
			// nor Move has any effect. Slots 1 to 29 are summed and divided by 29; at a steady 60
			// fps this gives about 0.0167.
			if (frameTimesArray.length == 30) {
            for (int i = 1; i < frameTimesArray.length; i++) {
            	framesSum += Boo.Lang.Runtime.RuntimeServices.UnboxSingle(frameTimesArray[i]);
            }
        }
			avgFrameTime = framesSum / 29;
        // Counts Update calls rather than time, so the laser line stays visible for four frames.
        if (line.enabled == true) {
			seconds += 1;
			if (seconds == 4) {
				line.enabled = false;
				seconds = 0;
			}
		}
		// The first tap in the jump area starts the run; it is consumed here so it does not also
		// cause a jump.
		if (start == 0) {
			vSpeed = 0;
			runSpeed = 0;
			if (jump) {
				start = 1;
				jump = false;
				shoot = false;
			}
		}
		if (start == 1) {
			if (startSoundPlayed == 0) {
				Playsound(6);
				startSoundPlayed = 1;
			}
			runSpeed = 14;
			if (controller.isGrounded) {
				jumpState = 1;
				jCheck = true;
				delay = 0;
			}
			if (!controller.isGrounded) {
				pause = 0;
				jumpState = 2;
				// When the player walks off a ledge, the boost becomes usable on the fifth
				// airborne frame.
				if (delay <= 4) {
					delay += 1;
				}
			}
			// A ground jump sets vSpeed to 19. A later mid-air tap with the boost still available
			// sets it to 19 * 1.5 = 28.5 and spends the boost until the next landing.
			if (jump) {
				if (jumpState == 1) {
					vSpeed = jumpSpeed;
					jump = false;
					delay = 5;
				}
				if (jumpState == 2) {
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(jCheck) && delay == 5) {
						Playsound(1);
						anim.SetBool("rocket", true);
						vSpeed = jumpSpeed * 1.5f;
						jCheck = false;
						jump = false;
					}
				}
			}
			if (shoot && pause == 0) {
				RaycastHit hit = new RaycastHit();
				Playsound(0);
				// Casts a 30-unit ray along fwd. On a hit, the line ends at the hit's x at gun
				// height and the target receives Zapped; otherwise the line ends 30 units right of
				// the gun.
				if (Physics.Raycast(transform.position, (Vector3)fwd, out hit, 30, layerMask)) {
                    line.SetPosition(0, gun.transform.position);
                    line.SetPosition(1, new Vector2(hit.point.x, gun.transform.position.y));
                    line.enabled = true;
                    Debug.Log("Laser");
                    hit.transform.SendMessage("Zapped", gameObject, SendMessageOptions.DontRequireReceiver);
					Playsound(4);
                }
                else {
                    line.SetPosition(0, gun.transform.position);
                    line.SetPosition(1, new Vector2(gun.transform.position.x + 30, gun.transform.position.y));
                    line.enabled = true;
                }
				shoot = false;
              }
		}
		// States 2, 4 and 5 stop horizontal motion; 4 also zeroes vertical speed, and 5 sets a
		// slow fall of -5 before gravity is applied.
		if (start == 2) {
			runSpeed = 0;
			}
		if (start == 4) {
			vSpeed = 0;
			runSpeed = 0;
			jump = false;
			shoot = false;
			}
		if (start == 5) {
			vSpeed = -5;
			runSpeed = 0;
			jump = false;
			shoot = false;
			}
		// Gravity is skipped once vSpeed drops below -20, and while dead. At avgFrameTime 0.0167
		// it subtracts about 1 per frame, so falling from 0 it stops near -21.
		if (!(vSpeed < -20) && start != 4) {
			vSpeed -= grav * avgFrameTime;
			}
		vel.y = vSpeed;
		vel.x = runSpeed;
		// vel is in units per second and is scaled by the averaged frame time rather than this
		// frame's deltaTime.
		controller.Move(vel * avgFrameTime);
		}
			
	/// <summary>
	/// GUI rects have a top-left origin, so y = height * 3.1 is the same bottom strip as the touch
	/// areas. The start, jump and shoot button results are ignored because those actions come from
	/// Touchcheck.
	/// </summary>
	public void OnGUI() {
		if (start == 0) {
		if (GUI.Button(new Rect(side * 0.1f, height * 0.1f, side * 1, height * 0.8f),"",menu)) {
			Application.LoadLevel("MainMenu");
		}
		if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), "", startbut)) {

		}
		}
		if (start == 1) {
		// Shows the boost image once delay reaches 5, and the jump image otherwise.
		if (delay == 5) {
		if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), "",boostbut)) {
		}
		}
		else
		if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), "",jumpbut)) {
		}
		if (GUI.Button(new Rect(side * 0.1f, height * 3.1f, side * 1, height * 0.8f), "",shootbut)) {
			
		}
		if (GUI.Button(new Rect(side * 0.25f, height * 0.2f, side * 0.3f, height * 0.4f), "",suicidebut)) {
		StartCoroutine (Death());
		}		
		}
		if (start == 2) {
			// Runs on every GUI event while finished. It raises levelunlock2 to levelunlock when
			// the stored value is at or below levelcheck; for example, stored 2 with levelcheck 2
			// and levelunlock 3 writes 3. A missing key reads as 0.
			if (PlayerPrefs.GetInt("levelunlock2") <= levelcheck) {
				PlayerPrefs.SetInt("levelunlock2", levelunlock);
				}
		if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), "",nextlevel)) {
		(	(Fading2)Fader.GetComponent(typeof (Fading2))).next();
		// Calls next on the Fading2 of the Fade-tagged object and returns to the slow-fall state.
		start = 5;
		}
		if (GUI.Button(new Rect(side * 0.1f, height * 0.1f, side * 1, height * 0.8f),"",menu)) {
			Application.LoadLevel("MainMenu");
		}
		}
	}

	/// <summary>
	/// Mouse version of Touchcheck: a left click this frame inside either area sets the matching
	/// flag.
	/// </summary>
	public void Triggercheck() {
		if (jump == true)
			jump = false;
		if (shoot == true)
			shoot = false;
		if (Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition))
			jump = true;
		if (Input.GetMouseButtonDown(0) && rectleft.Contains(Input.mousePosition))
			shoot = true;
		}
	
	/// <summary>
	/// Sets Animator parameters from the state at the physics rate; states 4 and 5 leave them as
	/// they are.
	/// </summary>
	public void FixedUpdate () {
		if (start == 0) {
			anim.SetBool("rocket", false);
			anim.SetBool("jumping", false);
			anim.SetFloat("speed", 0);
			}
		if (start == 1) {
			if (controller.isGrounded) {
				anim.SetFloat("speed", 2);
				anim.SetBool("rocket", false);
				anim.SetBool("jumping", false);
			}
			if (!controller.isGrounded) {
				anim.SetBool("jumping", true);
			}
			}
		if (start == 2) {			
			anim.SetBool("winning", true);
		}
		}

	/// <summary>
	/// Swaps in one clip from audios and plays it, replacing any clip already playing; audionum
	/// must be a valid index.
	/// </summary>
	public void Playsound(int audionum) {
		if (sounds == 1) {
			audio.clip = audios[audionum];
			audio.Play();
		}	
		}
		
	/// <summary>
	/// Hides the sprite, starts the particle emitter and freezes movement with state 4, then after
	/// one second calls exp on the Fade object's Fading2.
	/// </summary>
	public IEnumerator Death() {
				spriteren.enabled = false;
				emitter.emit = true;
				start = 4;
				Playsound(3);
                Debug.Log("Death");
				yield return new WaitForSeconds (1);
				(	(Fading2)Fader.GetComponent(typeof (Fading2))).exp();	
			}
			
	/// <summary>
	/// Moves the player to the waiting state 0.
	/// </summary>
	public void Changestart() {
		start = 0;
		}		
	
	/// <summary>
	/// Called for each contact while moving. Stop pauses shooting and idles the animation, Death
	/// and FallingDeath end the run, Enemy bounces the player up with vSpeed 10, and Finish moves
	/// to state 2.
	/// </summary>
	public void OnControllerColliderHit(ControllerColliderHit hit) {
		if (hit.gameObject.tag == "Stop") {
			pause = 1;
			anim.SetFloat("speed", 0);
			anim.SetBool("jumping", false);
			anim.SetBool("rocket", false);
		}
				

		if (hit.gameObject.tag == "Death") {
				StartCoroutine(Death());
				}

		// Unlike Death, this freezes at once and calls exp without hiding the sprite or waiting
		// one second.
		if (hit.gameObject.tag == "FallingDeath") {
                Debug.Log("FD");
				start = 4;
				(	(Fading2)Fader.GetComponent(typeof (Fading2))).exp();
				}

		if (hit.gameObject.tag == "Enemy") {
			Playsound(5);
			vSpeed = 10;
			anim.SetBool("rocket", false);
			hit.gameObject.SendMessage("Jumped", gameObject, SendMessageOptions.DontRequireReceiver);
			}	
	
		if (hit.gameObject.tag == "Finish") {
			Playsound(7);
			start = 2;
			finished = 1;
			anim.SetBool("levelfinished", true);
			}
		}

	/// <summary>
	/// Sends Restart, with this object as the argument, to every Enemy-tagged object; objects
	/// without a receiver are skipped.
	/// </summary>
	public void Restart() {
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0 ; i < gos.Length ; i ++) {
				gos[i].SendMessage("Restart", gameObject, SendMessageOptions.DontRequireReceiver);		
			}
		}
}
