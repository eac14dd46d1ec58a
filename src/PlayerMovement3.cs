/*
 * Drives the player for another level with the same start state machine: 5 is a slow fall, 0 waits
 * for a tap, 1 runs, jumps, boosts and shoots, 2 is finished, and 4 is dead. Update reads touches
 * unless dead, averages the last frame times, applies the state and gravity, and moves the
 * CharacterController. OnGUI draws buttons and stores progress under levelunlock3, FixedUpdate
 * feeds the Animator, and tagged collisions switch states. Restart resets Enemy objects and sends
 * CloseDoor to Button objects.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class PlayerMovement3 : MonoBehaviour {
	private float jumpSpeed = 19;
	private float grav = 60;
	private float vSpeed;
	private float runSpeed;
	/// <summary>
	/// State code shared by Update, OnGUI and FixedUpdate; it starts at the slow-fall 5 until
	/// Changestart sets it to 0.
	/// </summary>
	private int start  = 5;
	/// <summary>
	/// Boxed bool marking the single mid-air boost as available; every grounded running frame sets
	/// it back to true.
	/// </summary>
	private object jCheck;
	private bool jump;
	private bool shoot;
	private int jumpState;
	/// <summary>
	/// Airborne frame count capped at 5. The boost requires 5, and a ground jump sets it to 5
	/// directly.
	/// </summary>
	private int delay;
	private int finished;
	public int levelcheck;
	public int levelunlock;
	public string level = "";
	private Vector3 vel = Vector3.zero;
	private Animator anim;
    public AudioClip[] audios;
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
	public GUIStyle textStyle;
    public GUIStyle suicidebut;
	private Vector3 forward;
	private int seconds;
	/// <summary>
	/// World direction of local right captured in Awake; the laser ray follows it.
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
	/// Holds the last 30 frame times in slots chosen by frameCounter.
	/// </summary>
	private Array frameTimesArray;
	private float framesSum;
    private float avgFrameTime;
	private LineRenderer line;
    [System.NonSerialized]
	public static int sounds;
	private int startSoundPlayed;
	
	public void Awake() {
        anim = (Animator)GetComponent(typeof(Animator));
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        forward = transform.TransformDirection(Vector3.right);
        fwd = transform.TransformDirection(Vector3.right);
        down = transform.TransformDirection(Vector3.down);
        // Layout unit: 5.6 columns by 4 rows, so 1280x720 gives side 228 and height 180.
        side = (int)(Screen.width / 5.6f);
        height = Screen.height / 4;
		// Screen-space touch areas with origin bottom-left: rect is the lower-right jump area and
		// rectleft the lower-left shoot area. With side 228 and height 180, rect covers x 1026 to
		// 1254 and y 18 to 162.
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
	/// Flags last one frame: they are cleared, then set only by touches that began this frame
	/// inside the matching area.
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
		// While dead, no touches are read at all.
		if (start != 4)
			Touchcheck();
		frameCounter += 1;
        frameCounter = frameCounter % 30;  
		// Writes this frame's time into slot 0 to 29, overwriting the value from 30 frames
		// earlier.
		frameTimesArray[frameCounter] = Time.deltaTime;     
		framesSum = 0;
		// The sum stays 0 until 30 entries exist, so early frames do not move the player. After
		// that, slots 1 to 29 are averaged over 29.
		if (frameTimesArray.length == 30) {
            for (int i = 1; i < frameTimesArray.length; i++) {
            	framesSum += Boo.Lang.Runtime.RuntimeServices.UnboxSingle(frameTimesArray[i]);
            }
        }
        avgFrameTime = framesSum / 29;
		// The laser line hides after four Update calls, not four seconds.
		if (line.enabled == true) {
			seconds += 1;
			if (seconds == 4) {
				line.enabled = false;
				seconds = 0;
			}
		}
		// A tap in the jump area starts the run and is consumed, so the first running frame does
		// not also jump.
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
				jumpState = 2;
				// After walking off an edge, the boost opens on the fifth airborne frame.
				if (delay <= 4) {
					delay += 1;
				}
			}
			// A grounded tap sets vSpeed to 19; a mid-air tap with the boost available sets 19 *
			// 1.5 = 28.5 and spends it until landing.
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
			if (shoot) {
				RaycastHit hit = new RaycastHit();
				Playsound(0);
				// 2048 is the bit for layer 11, so only that layer can be hit within 30 units
				// along fwd. A hit draws the line to the hit's x and sends Zapped; a miss draws it
				// 30 units right of the gun.
				if (Physics.Raycast(transform.position, (Vector3)fwd, out hit, 30, 2048)) {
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
		// Finished, dead and slow-fall states stop the run; dead also zeroes vertical speed, and
		// slow-fall sets it to -5.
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
		// No gravity while dead or once vSpeed is below -20; at about 60 fps each frame subtracts
		// about 1, so a fall levels off near -21.
		if (!(vSpeed < -20) && start != 4) {
			vSpeed -= grav * avgFrameTime;
			}
		vel.y = vSpeed;
		vel.x = runSpeed;
		// Moves by velocity times the averaged frame time.
		controller.Move(vel * avgFrameTime);
		}
			
	/// <summary>
	/// Buttons at y = height * 3.1 in top-left GUI coordinates sit over the bottom touch areas.
	/// Their click results are unused because input comes from Touchcheck.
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
		// Shows the boost image once delay is 5, and the jump image otherwise.
		if (delay == 5) {
		if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), "",boostbut)) {
		}
		}
		else
		if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), "",jumpbut)) {
		}
		if (GUI.Button(new Rect(side * 0.1f, height * 3.1f, side * 1, height * 0.8f), "",shootbut)) {
			
		}
		// Small top-left button that triggers Death.
		if (GUI.Button(new Rect(side * 0.25f, height * 0.2f, side * 0.3f, height * 0.4f), "",suicidebut)) {
		StartCoroutine (Death());
		}		
		}
		if (start == 2) {
			// Repeats on every GUI event while finished. levelunlock3 becomes levelunlock when the
			// stored value is at or below levelcheck; a missing key reads as 0 and is written.
			if (PlayerPrefs.GetInt("levelunlock3") <= levelcheck) {
				PlayerPrefs.SetInt("levelunlock3", levelunlock);
				}
		if (GUI.Button(new Rect(side * 4.5f, height * 3.1f, side * 1, height * 0.8f), "",nextlevel)) {
		(	(Fading3)Fader.GetComponent(typeof (Fading3))).next();
		// After calling next on the Fade object's Fading3, returns to the slow-fall state.
		start = 5;
		}
		if (GUI.Button(new Rect(side * 0.1f, height * 0.1f, side * 1, height * 0.8f),"",menu)) {
			Application.LoadLevel("MainMenu");
		}
		}
	}

	/// <summary>
	/// Mouse counterpart of Touchcheck, using left clicks inside the same areas.
	/// </summary>
	public void Triggercheck() {
		if (jump == true)
			jump = false;
		if (Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition))
			jump = true;
		if (Input.GetMouseButtonDown(0) && rectleft.Contains(Input.mousePosition))
			shoot = true;
		}
	
	/// <summary>
	/// Plays audios[audionum] only while sounds is 1, replacing any clip already playing.
	/// </summary>
	public void Playsound(int audionum) {
		if (sounds == 1) {
			audio.clip = audios[audionum];
			audio.Play();
		}	
		}
		
	/// <summary>
	/// Hides the sprite, emits particles, freezes in state 4 and plays clip 3, then after one
	/// second calls exp on the Fade object's Fading3.
	/// </summary>
	public IEnumerator Death() {
				spriteren.enabled = false;
				emitter.emit = true;
				start = 4;
				Playsound(3);
                Debug.Log("Death");
				yield return new WaitForSeconds (1);
				(	(Fading3)Fader.GetComponent(typeof (Fading3))).exp();	
			}
			
	/// <summary>
	/// Puts the player into waiting state 0; nothing else in this class leaves the starting state
	/// 5.
	/// </summary>
	public void Changestart() {
		start = 0;
		}		
	
	/// <summary>
	/// Copies the state into Animator parameters each physics step; states 4 and 5 change nothing.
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
	/// Stop idles the animation without affecting shooting, FallingDeath freezes at once and calls
	/// exp with no delay, Death runs the one-second death, Enemy bounces the player up with vSpeed
	/// 10 and sends Jumped, and Finish moves to state 2.
	/// </summary>
	public void OnControllerColliderHit(ControllerColliderHit hit) {
		if (hit.gameObject.tag == "Stop") {
			anim.SetFloat("speed", 0);
			anim.SetBool("jumping", false);
			anim.SetBool("rocket", false);
		}
				

		if (hit.gameObject.tag == "FallingDeath") {
                Debug.Log("FD");
				start = 4;
				(	(Fading3)Fader.GetComponent(typeof (Fading3))).exp();
			}
			
		if (hit.gameObject.tag == "Death") {
				StartCoroutine (Death());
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
	/// Sends Restart to each Enemy-tagged object and CloseDoor to each Button-tagged object,
	/// passing this object; objects without a receiver are skipped.
	/// </summary>
	public void Restart() {
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		for (int i = 0 ; i < gos.Length ; i ++) {
				gos[i].SendMessage("Restart", gameObject, SendMessageOptions.DontRequireReceiver);		
			}
		for (int i = 0 ; i < buttons.Length ; i ++) {
				buttons[i].SendMessage("CloseDoor", gameObject, SendMessageOptions.DontRequireReceiver);		
			}
		}
}
