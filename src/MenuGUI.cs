/*
 * Draws the game's front menu with Unity's immediate-mode GUI and starts level scenes from it.
 * Awake reads the music and sound preferences, caches the camera's Animator and records a
 * full-screen rect. Update quits on the back key, and on the first touch it moves `state` from the
 * title to the stage picker. OnGUI then draws the screen that `state` names, and when a button
 * completes a click it either changes `state` or loads a scene. Level progress is kept in
 * PlayerPrefs under one key per stage and is reread on every pass that draws that stage's grid, so
 * a value written in a level scene shows the next time the grid is drawn. The animator's "stage"
 * integer is set to match the screen being drawn.
 */
using UnityEngine;

/// <summary>
/// Drives the whole menu as a small state machine on `state`: -1 is the title screen, 0 is the
/// stage picker, and 1 to 6 are the level grids of stages 1 to 6. Update moves from -1 to 0 on the
/// first touch, and OnGUI handles every later change from button clicks.
/// </summary>
public class MenuGUI : MonoBehaviour {
    /// <summary>
    /// Every GUI.Button in this class passes string.Empty as its content, so each button's look
    /// comes only from the images set on its style in the Inspector.
    /// </summary>
    public GUIStyle touch;
    public GUIStyle select;
    public GUIStyle rate;
    public GUIStyle exit;
    public GUIStyle c1;
    public GUIStyle g1;
    public GUIStyle g2;
    public GUIStyle g3;
    /// <summary>
    /// The 0 and 1 suffixes follow the cached flags. m0 and s0 are drawn while music or sounds is
    /// 0, and m1 and s1 for any other value, so the icon shows the setting that a tap will switch
    /// away from.
    /// </summary>
    public GUIStyle m0;
    public GUIStyle m1;
    public GUIStyle s0;
    public GUIStyle s1;
    /// <summary>
    /// Shared by every locked square in all six grids, but only for slots 2 to 10. Slot 1 has no
    /// locked look, because a value of 0 or 1 shows it as current.
    /// </summary>
    public GUIStyle locked1;
    /// <summary>
    /// Styles the back square in the top-left corner of every stage grid. With W = Screen.width / 9
    /// it is W by W pixels, offset 0.1 W and 0.1 H from the corner, which is a 142 px square at
    /// (14.2, 18) on 1280x720.
    /// </summary>
    public GUIStyle Menu1;
    /// <summary>
    /// Picker buttons in a single row. Clicking stageN sets `state` to N without checking any other
    /// stage's progress first, so every stage grid can be opened from the start.
    /// </summary>
    public GUIStyle stage1;
    public GUIStyle stage2;
    public GUIStyle stage3;
    public GUIStyle stage4;
    public GUIStyle stage5;
    public GUIStyle stage6;
    /// <summary>
    /// textfield11 to textfield110 mark the current level in slots 1 to 10. The same ten styles
    /// serve all six stages, so slot 5 looks the same in stage 1 as in stage 6.
    /// </summary>
    public GUIStyle textfield11;
    public GUIStyle textfield12;
    public GUIStyle textfield13;
    public GUIStyle textfield14;
    public GUIStyle textfield15;
    public GUIStyle textfield16;
    public GUIStyle textfield17;
    public GUIStyle textfield18;
    public GUIStyle textfield19;
    public GUIStyle textfield110;
    public GUIStyle title;
    /// <summary>
    /// textfieldu1 to textfieldu10 mark levels already passed in slots 1 to 10, again shared by all
    /// stages. These squares stay clickable and load the same scene as the current-level button in
    /// the same slot.
    /// </summary>
    public GUIStyle textfieldu1;
    public GUIStyle textfieldu2;
    public GUIStyle textfieldu3;
    public GUIStyle textfieldu4;
    public GUIStyle textfieldu5;
    public GUIStyle textfieldu6;
    public GUIStyle textfieldu7;
    public GUIStyle textfieldu8;
    public GUIStyle textfieldu9;
    public GUIStyle textfieldu10;
    /// <summary>
    /// Must carry an Animator. Awake fetches it once, and both the picker and every stage grid
    /// write its "stage" integer on each pass.
    /// </summary>
    public GameObject cam;

    /// <summary>
    /// Cached in Awake, so OnGUI, which runs several times a frame, does not look the component up
    /// again.
    /// </summary>
    private Animator anim;
    /// <summary>
    /// One value per stage, read again from "levelunlockN" every frame that stage is shown. In each
    /// grid, level k is playable as the current level when the value equals k, drawn with the
    /// unlocked style when the value is above k, and locked when it is below k.
    /// </summary>
    public static int levelsunlocked1;
    /// <summary>
    /// Stages 2 to 6 follow the rule described for levelsunlocked1. In this class each one is
    /// written only by its own grid branch, so a stage not opened this session keeps the value it
    /// already had, which is 0 for a static int never set.
    /// </summary>
    public static int levelsunlocked2;
    public static int levelsunlocked3;
    public static int levelsunlocked4;
    public static int levelsunlocked5;
    public static int levelsunlocked6;
    /// <summary>
    /// A field initializer, so each new instance starts on the title screen. When the menu scene
    /// loads again after a level, the new instance begins at -1, while the static fields keep what
    /// they held.
    /// </summary>
    public int state = -1;
    /// <summary>
    /// Holds 1 until the first touch inside `rect` and 0 after that. Nothing in this class sets it
    /// back.
    /// </summary>
    public int checkstart = 1;
    /// <summary>
    /// Both flags hold 0 or 1 and mirror the "musicon" and "soundson" preferences. They are static,
    /// so the last value loaded or toggled here stays readable by other classes for the rest of the
    /// session.
    /// </summary>
    public static int music;
    public static int sounds;
    /// <summary>
    /// Covers the whole screen in pixels as it was at Awake, so any touch on the title screen
    /// counts. A later change of resolution or orientation does not resize it.
    /// </summary>
    public static Rect rect;
    /// <summary>
    /// Sprite for the title prompt. Update disables it when the first touch moves `state` to 0, and
    /// nothing in this class enables it again.
    /// </summary>
    public SpriteRenderer Touch;

    /// <summary>
    /// The preferences default to 1 when missing, so on a first install music and sound start on.
    /// Setting the animator's "stage" to -1 matches the title state that `state` starts in.
    /// </summary>
    void Awake()
    {
        // Awake runs before any GUI pass, so `anim` is set by the time OnGUI first calls
        // SetInteger on it.
        anim = cam.GetComponent<Animator>();
        // In this class, these reads and the toggle buttons are the only places the flags are
        // loaded. A change made elsewhere to the stored keys therefore reaches `music` and
        // `sounds` here only when a toggle is tapped or the menu scene loads again.
        music = PlayerPrefs.GetInt("musicon",1);
        sounds = PlayerPrefs.GetInt("soundson",1);
        anim.SetInteger("stage", -1);
        // Screen.width and Screen.height are read once. On 1280x720 this gives a rect from (0, 0)
        // to (1280, 720), in the same pixel space as Input.mousePosition.
        rect = new Rect(0, 0, Screen.width, Screen.height);
    }

    /// <summary>
    /// Unity calls Update before the frame's OnGUI passes, so when a touch sets `state` to 0 here,
    /// the picker is drawn in that same frame.
    /// </summary>
    void Update()
    {
        // On Android the back key arrives as Escape, so pressing back on any menu screen quits the
        // app instead of going up one screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit does nothing in the Editor, so this path can only be checked in a
            // built player.
            Application.Quit();
        }
        // `checkstart` makes the title touch fire only once. Without it every later click would
        // force `state` back to 0 and close whatever stage grid was open. Because the rect covers
        // the whole screen, it does not matter that mousePosition measures from the bottom-left
        // corner.
        if(checkstart == 1 && Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition))
        {
            // This is the only place `state` leaves -1. No button in OnGUI leads back to the
            // title.
            state = 0;
            checkstart = 0;
            // Hides the "touch to start" sprite at the same moment the title screen gives way to
            // the stage picker.
            Touch.enabled = false;
        }
    }
    /// <summary>
    /// IMGUI calls this several times per frame, once for each layout or input event. Everything
    /// here must therefore be repeatable: the anim.SetInteger calls and the PlayerPrefs reads run
    /// on every pass.
    /// </summary>
    void OnGUI()
    {
        // The state checks are separate ifs, not else-ifs. When a picker button sets `state` to N,
        // the check for N further down is still reached in the same OnGUI call. The back buttons
        // set 0, whose check lies above them, so the picker is drawn from the following pass.
        if (state == -1)
        {
            // The title screen uses a grid of 13 columns by 6 rows, in whole pixels. For example,
            // on a 1280x720 screen W = 98 and H = 120, so the title spans x 294 to 980.
            int W = Screen.width / 13;
            // Integer division drops the remainder, so the grid can leave a thin strip unused. For
            // example, 1280 / 13 = 98 covers 1274 px and leaves 6 px on the right.
            int H = Screen.height / 6;
            // Drawn as a button only to show the style's image. A click does nothing.
            if (GUI.Button(new Rect(W * 3, H * 0.3f, W * 7, H * 2.2f), string.Empty, title))
            {

            }
            // A thin strip in the bottom-left corner, spanning x 14.7 to 357.7 and y 684 to 708 on
            // 1280x720. Its click body is empty as well, so nothing drawn on the title screen acts
            // on a click, and only the touch check in Update leaves it.
            if (GUI.Button(new Rect(W * 0.15f, H * 5.7f, W * 3.5f, H * 0.2f), string.Empty, c1))
            {

            }
        }
        if (state == 0)
        {
            // Same 13 by 6 grid as the title. For example, on a 1280x720 screen the six stage
            // buttons sit at y = 1.7 * 120 = 204, spaced about two columns (about 200 px) apart.
            int W = Screen.width / 13;
            int H = Screen.height / 6;
            // Header image only, with an empty click body.
            if (GUI.Button(new Rect(W * 4, H * 0.7f, W * 5, H * 0.4f), string.Empty, select))
            {
            }
            // Bottom-left square, starting at x 24.5, y 624 and measuring 98 by 90 px on 1280x720.
            // It quits in the same way as the back key in Update.
            if (GUI.Button(new Rect(W * 0.25f, H * 5.2f, W * 1, H * 0.75f), string.Empty, exit))
            {
                Application.Quit();
            }
            // Sits directly above exit, at y 540 on 1280x720. Application.OpenURL hands the fixed
            // link to the system, and `state` is left unchanged.
            if (GUI.Button(new Rect(W * 0.25f, H * 4.5f, W * 1, H * 0.75f), string.Empty, rate))
            {
                Application.OpenURL("market://details?id=com.example.herotrainingfull");
            }
            // Only one of m0 and m1 is drawn, chosen by the cached flag, so the icon shows the
            // current state. Both branches run the same toggle.
            if (music == 0)
            {
                // Right-hand column at x = 11.75 W, about 1151 px on 1280x720, so the 98 px icon
                // ends near 1249. The icon only changes on the next pass, because the branch was
                // chosen before the tap.
                if (GUI.Button(new Rect(W * 11.75f, H * 5.2f, W * 1, H * 0.75f), string.Empty, m0))
                {
                    // Rereads the stored value, writes the opposite, then reads it back. This
                    // keeps the static flag equal to what is on disk. A missing key reads as 1,
                    // as in Awake, and so becomes 0.
                    music = PlayerPrefs.GetInt("musicon", 1);
                    // Worked example: a stored 1 reads as 1, so 0 is written and `music` ends as
                    // 0, while a stored 0 becomes 1. The test uses the fresh read, not the cached
                    // value that chose the icon.
                    if (music == 0)
                    {
                        PlayerPrefs.SetInt("musicon", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("musicon", 0);
                    }
                    // No default is needed here because SetInt has just written the key.
                    music = PlayerPrefs.GetInt("musicon");
                }
            }
            else
            {
                // Taken for 1 and also for any other non-zero value the preference might hold,
                // which a tap then turns to 0.
                if (GUI.Button(new Rect(W * 11.75f, H * 5.2f, W * 1, H * 0.75f), string.Empty, m1))
                {
                    music = PlayerPrefs.GetInt("musicon", 1);
                    if (music == 0)
                    {
                        // Mirror of the m0 branch. Both copies must stay identical, or tapping the
                        // m0 and m1 icons would change the setting in different ways.
                        PlayerPrefs.SetInt("musicon", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("musicon", 0);
                    }
                    music = PlayerPrefs.GetInt("musicon");
                }
            }
            // Same pattern as the music toggle, for "soundson" with the s0 and s1 icons, one row
            // higher.
            if (sounds == 0)
            {
                // Sound sits in the same column as music, one row up at y = 4.5 H. That is 540 on
                // 1280x720, level with the rate button.
                if (GUI.Button(new Rect(W * 11.75f, H * 4.5f, W * 1, H * 0.75f), string.Empty, s0))
                {
                    // GUI.Button reports true only for the event that completes the tap, so this
                    // reread and flip run once per tap even though OnGUI runs several times a
                    // frame.
                    sounds = PlayerPrefs.GetInt("soundson", 1);
                    if (sounds == 0)
                    {
                        PlayerPrefs.SetInt("soundson", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("soundson", 0);
                    }
                    sounds = PlayerPrefs.GetInt("soundson");
                }
            }
            else
            {
                if (GUI.Button(new Rect(W * 11.75f, H * 4.5f, W * 1, H * 0.75f), string.Empty, s1))
                {
                    // Same reread-and-flip as in the s0 branch. Keeping the two copies identical
                    // keeps the stored value and the shown icon in step.
                    sounds = PlayerPrefs.GetInt("soundson", 1);
                    if (sounds == 0)
                    {
                        PlayerPrefs.SetInt("soundson", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("soundson", 0);
                    }
                    sounds = PlayerPrefs.GetInt("soundson");
                }
            }
            // Each stage button only sets `state`. Its grid is drawn from the next OnGUI pass
            // onward.
            if (GUI.Button(new Rect(W * 0.57f, H * 1.7f, W * 1.5f, H * 1.05f), string.Empty, stage1))
            {
                state = 1;
            }
            // Stage buttons are 1.5 W wide and 1.05 H tall, which is 147 by 126 px on 1280x720.
            // Their left edges are at 0.57, 2.64, 4.61, 6.68, 8.75 and 10.82 W, so stage 1 starts
            // near x 56 and stage 2 near x 259.
            if (GUI.Button(new Rect(W * 2.64f, H * 1.7f, W * 1.5f, H * 1.05f), string.Empty, stage2))
            {
                state = 2;
            }
            if (GUI.Button(new Rect(W * 4.61f, H * 1.7f, W * 1.5f, H * 1.05f), string.Empty, stage3))
            {
                state = 3;
            }
            if (GUI.Button(new Rect(W * 6.68f, H * 1.7f, W * 1.5f, H * 1.05f), string.Empty, stage4))
            {
                state = 4;
            }
            if (GUI.Button(new Rect(W * 8.75f, H * 1.7f, W * 1.5f, H * 1.05f), string.Empty, stage5))
            {
                state = 5;
            }
            // Stage 6 ends at 12.32 W, about 1207 px on 1280x720, inside the 13-column width.
            if (GUI.Button(new Rect(W * 10.82f, H * 1.7f, W * 1.5f, H * 1.05f), string.Empty, stage6))
            {
                state = 6;
            }
            // Tells the camera animator that the picker is showing. The stage grids set it to
            // their own number in the same way, so the camera follows `state`.
            anim.SetInteger("stage", 0);
        }

        if (state == 1)
        {
            // Set before any button is drawn. On a pass where the back button moves `state` to 0,
            // the animator still gets 1 here and gets 0 from the picker branch on the next pass.
            anim.SetInteger("stage", 1);
            // The stage grids use a 9 by 4 grid. Buttons are W by W squares placed at 1.5 W steps,
            // five per row in rows H and 2H. For example, on a 1280x720 screen W = 142 and H =
            // 180, so level 2 sits at x = 355, y = 180.
            int W = Screen.width / 9;
            // Both divisions floor: on 1280x720, 1280 / 9 = 142 and 720 / 4 = 180. The five
            // columns then start at x 142, 355, 568, 781 and 994, and the two rows at y 180 and
            // 360. The last column ends at 1136.
            int H = Screen.height / 4;
            // GetInt returns 0 when the key is missing. A fresh install therefore shows level 1 as
            // current and levels 2 to 10 as locked.
            levelsunlocked1 = PlayerPrefs.GetInt("levelunlock1");
            // back
            if (GUI.Button(new Rect(W * 0.1f, H * 0.1f, W, W), string.Empty, Menu1))
            {
                // Only `state` changes here. The picker's check already ran earlier in this OnGUI
                // call, so the rest of this grid is still drawn on this pass and the picker
                // appears on the next one.
                state = 0;
            }
            // play
            if (levelsunlocked1 <= 1 && GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfield11))
            {
                // Scene names are numbered across stages: stage s, level k loads scene "(s-1)*10 +
                // k". For example, stage 1 loads scenes "1" to "10" and stage 2 loads "11" to
                // "20". These names must exist in the build settings.
                Application.LoadLevel("1");
            }
            // The empty then-branch with an else works the same as testing levelsunlocked1 > 1.
            // From 2 upward, slot 1 switches from textfield11 to textfieldu1, while 0 and 1 both
            // leave level 1 as current.
            if (levelsunlocked1 <= 1)
            {

            }
            else
            {
                // Same rect as the current-level button above. The two conditions, <= 1 and > 1,
                // never hold together, so only one of the two buttons is drawn.
                if (GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfieldu1))
                {
                    // Replaying a passed level loads the same scene as playing it as current, and
                    // nothing here tells the scene which button was used.
                    Application.LoadLevel("1");
                }
            }

            // The three checks for each slot are mutually exclusive (below k, equal to k, above
            // k). Exactly one button is drawn per square, so overlapping rects never compete for a
            // click.
            if (levelsunlocked1 < 2)
            {
                // The return value is ignored, so tapping a locked level only shows the button
                // press.
                GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, locked1);
            }

            // The && short-circuits, so GUI.Button is neither drawn nor able to fire unless the
            // value is exactly 2. With a value of 2, slot 2 skips the locked check above, draws
            // textfield12 here, and skips textfieldu2 below.
            if (levelsunlocked1 == 2 && GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfield12))
            {
                Application.LoadLevel("2");
            }

            if (levelsunlocked1 <= 2)
            {

            }
            else
            {
                // Reached for values of 3 and up. For example, with a value of 5, slots 1 to 4
                // show their u styles, slot 5 shows textfield15, and slots 6 to 10 show locked1.
                if (GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfieldu2))
                {
                    Application.LoadLevel("2");
                }
            }

            if (levelsunlocked1 < 3)
            {
                GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked1 == 3 && GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfield13))
            {
                Application.LoadLevel("3");
            }

            if (levelsunlocked1 <= 3)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfieldu3))
                {
                    Application.LoadLevel("3");
                }
            }

            if (levelsunlocked1 < 4)
            {
                // Slot 4 at x = 5.5 W, which is 781 px on 1280x720, one and a half columns right
                // of slot 3.
                GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked1 == 4 && GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfield14))
            {
                Application.LoadLevel("4");
            }
            if (levelsunlocked1 <= 4)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfieldu4))
                {
                    Application.LoadLevel("4");
                }
            }

            if (levelsunlocked1 < 5)
            {
                // Slot 5 at x = 7 W closes the top row. Its right edge at 8 W, 1136 px on
                // 1280x720, leaves one column of margin.
                GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked1 == 5 && GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfield15))
            {
                Application.LoadLevel("5");
            }
            if (levelsunlocked1 <= 5)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfieldu5))
                {
                    Application.LoadLevel("5");
                }
            }

            // Slot 6 opens the second row, with the same x as slot 1 and y = 2 H, which is 360 on
            // 1280x720. Slots 6 to 10 reuse the first row's x positions in order.
            if (levelsunlocked1 < 6)
            {
                GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked1 == 6 && GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfield16))
            {
                Application.LoadLevel("6");
            }
            if (levelsunlocked1 <= 6)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfieldu6))
                {
                    Application.LoadLevel("6");
                }
            }

            if (levelsunlocked1 < 7)
            {
                // Second-row slots sit under first-row ones, so slot 7 sits under slot 2 at x =
                // 2.5 W.
                GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked1 == 7 && GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfield17))
            {
                Application.LoadLevel("7");
            }
            if (levelsunlocked1 <= 7)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfieldu7))
                {
                    Application.LoadLevel("7");
                }
            }

            if (levelsunlocked1 < 8)
            {
                // Slot 8 sits under slot 3. With a value of 8, only textfield18 is drawn in this
                // square and a tap loads scene "8".
                GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked1 == 8 && GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfield18))
            {
                Application.LoadLevel("8");
            }
            if (levelsunlocked1 <= 8)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfieldu8))
                {
                    Application.LoadLevel("8");
                }
            }

            if (levelsunlocked1 < 9)
            {
                // Slot 9 sits under slot 4, at x = 5.5 W and y = 2 H.
                GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked1 == 9 && GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfield19))
            {
                Application.LoadLevel("9");
            }
            if (levelsunlocked1 <= 9)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfieldu9))
                {
                    Application.LoadLevel("9");
                }
            }

            if (levelsunlocked1 < 10)
            {
                // Slot 10 sits under slot 5. It stays locked for any value below 10, including the
                // 0 of a missing key.
                GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, locked1);
            }
            // At a value of 10 the last level is current. At 11 or more every level in the stage
            // shows the unlocked style, and every value, however large, still maps onto one of
            // these three states.
            if (levelsunlocked1 == 10 && GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfield110))
            {
                Application.LoadLevel("10");
            }
            if (levelsunlocked1 <= 10)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfieldu10))
                {
                    Application.LoadLevel("10");
                }
            }

        }
        if (state == 2)
        {
            // From here, stages 2 to 6 repeat stage 1's layout and rules. Each reads its own
            // "levelunlockN" key and offsets the scene numbers by 10 per stage.
            anim.SetInteger("stage", 2);
            int W = Screen.width / 9;
            int H = Screen.height / 4;
            // Only stage 2's key is read here, with no look at levelunlock1, so this grid does not
            // depend on stage 1's progress. A missing key gives 0, which shows the slot that loads
            // "11" as current.
            levelsunlocked2 = PlayerPrefs.GetInt("levelunlock2");
            // back
            if (GUI.Button(new Rect(W * 0.1f, H * 0.1f, W, W), string.Empty, Menu1))
            {
                state = 0;
            }
            // play
            if (levelsunlocked2 <= 1 && GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfield11))
            {
                // Stage 2 starts at scene "11".
                Application.LoadLevel("11");
            }
            if (levelsunlocked2 <= 1)
            {

            }
            else
            {
                // Passed-level branch for stage 2 slot 1, drawn once levelunlock2 reaches 2.
                if (GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfieldu1))
                {
                    Application.LoadLevel("11");
                }
            }

            if (levelsunlocked2 < 2)
            {
                GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked2 == 2 && GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfield12))
            {
                // Stage 2 slot k loads scene 10 + k, which is "12" for slot 2. The same scene name
                // appears in both the current branch and the passed branch of each slot.
                Application.LoadLevel("12");
            }

            if (levelsunlocked2 <= 2)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfieldu2))
                {
                    Application.LoadLevel("12");
                }
            }

            if (levelsunlocked2 < 3)
            {
                GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked2 == 3 && GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfield13))
            {
                Application.LoadLevel("13");
            }

            if (levelsunlocked2 <= 3)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfieldu3))
                {
                    Application.LoadLevel("13");
                }
            }

            if (levelsunlocked2 < 4)
            {
                GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked2 == 4 && GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfield14))
            {
                Application.LoadLevel("14");
            }
            if (levelsunlocked2 <= 4)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfieldu4))
                {
                    Application.LoadLevel("14");
                }
            }

            if (levelsunlocked2 < 5)
            {
                GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked2 == 5 && GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfield15))
            {
                Application.LoadLevel("15");
            }
            if (levelsunlocked2 <= 5)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfieldu5))
                {
                    Application.LoadLevel("15");
                }
            }

            if (levelsunlocked2 < 6)
            {
                // Slot 6 of stage 2 is drawn at (W, 2 H), the same square as slot 6 in every
                // stage, and loads scene "16".
                GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked2 == 6 && GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfield16))
            {
                Application.LoadLevel("16");
            }
            if (levelsunlocked2 <= 6)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfieldu6))
                {
                    Application.LoadLevel("16");
                }
            }

            if (levelsunlocked2 < 7)
            {
                GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked2 == 7 && GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfield17))
            {
                Application.LoadLevel("17");
            }
            if (levelsunlocked2 <= 7)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfieldu7))
                {
                    Application.LoadLevel("17");
                }
            }

            if (levelsunlocked2 < 8)
            {
                GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked2 == 8 && GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfield18))
            {
                Application.LoadLevel("18");
            }
            if (levelsunlocked2 <= 8)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfieldu8))
                {
                    Application.LoadLevel("18");
                }
            }

            if (levelsunlocked2 < 9)
            {
                GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked2 == 9 && GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfield19))
            {
                Application.LoadLevel("19");
            }
            if (levelsunlocked2 <= 9)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfieldu9))
                {
                    Application.LoadLevel("19");
                }
            }

            if (levelsunlocked2 < 10)
            {
                GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked2 == 10 && GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfield110))
            {
                // The last slot of stage 2 loads "20". A levelunlock2 value of 11 or more shows
                // this slot with textfieldu10 instead.
                Application.LoadLevel("20");
            }
            if (levelsunlocked2 <= 10)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfieldu10))
                {
                    Application.LoadLevel("20");
                }
            }

        }
        if (state == 3)
        {
            // Stage 3 repeats the pattern with an offset of 20, so level k loads scene 20 + k.
            anim.SetInteger("stage", 3);
            int W = Screen.width / 9;
            int H = Screen.height / 4;
            // A missing "levelunlock3" reads as 0, which draws slot 1 with textfield11 and slots 2
            // to 10 with locked1.
            levelsunlocked3 = PlayerPrefs.GetInt("levelunlock3");
            // back
            if (GUI.Button(new Rect(W * 0.1f, H * 0.1f, W, W), string.Empty, Menu1))
            {
                // Every grid's back button shares the same rect and style, so it stays in one
                // place across stages.
                state = 0;
            }
            // play
            if (levelsunlocked3 <= 1 && GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfield11))
            {
                // Stage 3 starts at scene "21".
                Application.LoadLevel("21");
            }
            if (levelsunlocked3 <= 1)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfieldu1))
                {
                    Application.LoadLevel("21");
                }
            }

            if (levelsunlocked3 < 2)
            {
                GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked3 == 2 && GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfield12))
            {
                Application.LoadLevel("22");
            }

            if (levelsunlocked3 <= 2)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfieldu2))
                {
                    Application.LoadLevel("22");
                }
            }

            if (levelsunlocked3 < 3)
            {
                GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, locked1);
            }

            // With a value of 3, this is the only button drawn for slot 3, and it loads 20 + 3 =
            // "23".
            if (levelsunlocked3 == 3 && GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfield13))
            {
                Application.LoadLevel("23");
            }

            if (levelsunlocked3 <= 3)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfieldu3))
                {
                    Application.LoadLevel("23");
                }
            }

            if (levelsunlocked3 < 4)
            {
                GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked3 == 4 && GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfield14))
            {
                Application.LoadLevel("24");
            }
            if (levelsunlocked3 <= 4)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfieldu4))
                {
                    Application.LoadLevel("24");
                }
            }

            if (levelsunlocked3 < 5)
            {
                GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked3 == 5 && GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfield15))
            {
                Application.LoadLevel("25");
            }
            if (levelsunlocked3 <= 5)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfieldu5))
                {
                    Application.LoadLevel("25");
                }
            }

            if (levelsunlocked3 < 6)
            {
                // For any value below 6, slots 6 to 10 are all drawn with locked1, so the whole
                // second row shows as locked.
                GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked3 == 6 && GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfield16))
            {
                Application.LoadLevel("26");
            }
            if (levelsunlocked3 <= 6)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfieldu6))
                {
                    Application.LoadLevel("26");
                }
            }

            if (levelsunlocked3 < 7)
            {
                GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked3 == 7 && GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfield17))
            {
                Application.LoadLevel("27");
            }
            if (levelsunlocked3 <= 7)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfieldu7))
                {
                    Application.LoadLevel("27");
                }
            }

            if (levelsunlocked3 < 8)
            {
                GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked3 == 8 && GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfield18))
            {
                Application.LoadLevel("28");
            }
            if (levelsunlocked3 <= 8)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfieldu8))
                {
                    Application.LoadLevel("28");
                }
            }

            if (levelsunlocked3 < 9)
            {
                GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked3 == 9 && GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfield19))
            {
                Application.LoadLevel("29");
            }
            if (levelsunlocked3 <= 9)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfieldu9))
                {
                    Application.LoadLevel("29");
                }
            }

            if (levelsunlocked3 < 10)
            {
                GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked3 == 10 && GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfield110))
            {
                // Slot 10 of stage 3 opens "30", and stage 4's numbering starts at "31".
                Application.LoadLevel("30");
            }
            if (levelsunlocked3 <= 10)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfieldu10))
                {
                    Application.LoadLevel("30");
                }
            }

        }
        if (state == 4)
        {
            // Animator value 4 matches `state` 4. If this grid was chosen earlier in this same
            // call, the picker branch had already set "stage" to 0 before this line sets it to 4.
            anim.SetInteger("stage", 4);
            int W = Screen.width / 9;
            int H = Screen.height / 4;
            // With a stored value of 7, for example, slots 1 to 6 use their u styles, slot 7 uses
            // textfield17, and slots 8 to 10 use locked1.
            levelsunlocked4 = PlayerPrefs.GetInt("levelunlock4");
            // back
            if (GUI.Button(new Rect(W * 0.1f, H * 0.1f, W, W), string.Empty, Menu1))
            {
                state = 0;
            }
            // play
            if (levelsunlocked4 <= 1 && GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfield11))
            {
                // Stage 4 starts at scene "31".
                Application.LoadLevel("31");
            }
            if (levelsunlocked4 <= 1)
            {

            }
            else
            {
                // Slot 1 of stage 4 loads 30 + 1 = "31", whether it is drawn as current or as
                // passed.
                if (GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfieldu1))
                {
                    Application.LoadLevel("31");
                }
            }

            if (levelsunlocked4 < 2)
            {
                GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked4 == 2 && GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfield12))
            {
                Application.LoadLevel("32");
            }

            if (levelsunlocked4 <= 2)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfieldu2))
                {
                    Application.LoadLevel("32");
                }
            }

            if (levelsunlocked4 < 3)
            {
                GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked4 == 3 && GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfield13))
            {
                Application.LoadLevel("33");
            }

            if (levelsunlocked4 <= 3)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfieldu3))
                {
                    Application.LoadLevel("33");
                }
            }

            if (levelsunlocked4 < 4)
            {
                GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked4 == 4 && GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfield14))
            {
                Application.LoadLevel("34");
            }
            if (levelsunlocked4 <= 4)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfieldu4))
                {
                    Application.LoadLevel("34");
                }
            }

            if (levelsunlocked4 < 5)
            {
                GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked4 == 5 && GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfield15))
            {
                Application.LoadLevel("35");
            }
            if (levelsunlocked4 <= 5)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfieldu5))
                {
                    Application.LoadLevel("35");
                }
            }

            if (levelsunlocked4 < 6)
            {
                GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked4 == 6 && GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfield16))
            {
                // Scene 30 + 6 = "36", loaded from the first square of the second row.
                Application.LoadLevel("36");
            }
            if (levelsunlocked4 <= 6)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfieldu6))
                {
                    Application.LoadLevel("36");
                }
            }

            if (levelsunlocked4 < 7)
            {
                GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked4 == 7 && GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfield17))
            {
                Application.LoadLevel("37");
            }
            if (levelsunlocked4 <= 7)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfieldu7))
                {
                    Application.LoadLevel("37");
                }
            }

            if (levelsunlocked4 < 8)
            {
                GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked4 == 8 && GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfield18))
            {
                Application.LoadLevel("38");
            }
            if (levelsunlocked4 <= 8)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfieldu8))
                {
                    Application.LoadLevel("38");
                }
            }

            if (levelsunlocked4 < 9)
            {
                GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked4 == 9 && GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfield19))
            {
                Application.LoadLevel("39");
            }
            if (levelsunlocked4 <= 9)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfieldu9))
                {
                    Application.LoadLevel("39");
                }
            }

            if (levelsunlocked4 < 10)
            {
                GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked4 == 10 && GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfield110))
            {
                Application.LoadLevel("40");
            }
            if (levelsunlocked4 <= 10)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfieldu10))
                {
                    Application.LoadLevel("40");
                }
            }
        }
        if (state == 5)
        {
            anim.SetInteger("stage", 5);
            int W = Screen.width / 9;
            int H = Screen.height / 4;
            // Negative stored values behave like 0. Slot 1 is current because <= 1 holds, and
            // every later slot is locked because the value is below k.
            levelsunlocked5 = PlayerPrefs.GetInt("levelunlock5");
            // back
            if (GUI.Button(new Rect(W * 0.1f, H * 0.1f, W, W), string.Empty, Menu1))
            {
                state = 0;
            }
            // play
            if (levelsunlocked5 <= 1 && GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfield11))
            {
                // Stage 5 starts at scene "41".
                Application.LoadLevel("41");
            }
            if (levelsunlocked5 <= 1)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfieldu1))
                {
                    Application.LoadLevel("41");
                }
            }

            if (levelsunlocked5 < 2)
            {
                GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked5 == 2 && GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfield12))
            {
                Application.LoadLevel("42");
            }

            if (levelsunlocked5 <= 2)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfieldu2))
                {
                    Application.LoadLevel("42");
                }
            }

            if (levelsunlocked5 < 3)
            {
                GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked5 == 3 && GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfield13))
            {
                Application.LoadLevel("43");
            }

            if (levelsunlocked5 <= 3)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfieldu3))
                {
                    Application.LoadLevel("43");
                }
            }

            if (levelsunlocked5 < 4)
            {
                GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked5 == 4 && GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfield14))
            {
                Application.LoadLevel("44");
            }
            if (levelsunlocked5 <= 4)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfieldu4))
                {
                    Application.LoadLevel("44");
                }
            }

            if (levelsunlocked5 < 5)
            {
                GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked5 == 5 && GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfield15))
            {
                // Slot 5 of stage 5 loads 40 + 5 = "45" and closes the top row at x = 7 W.
                Application.LoadLevel("45");
            }
            if (levelsunlocked5 <= 5)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfieldu5))
                {
                    Application.LoadLevel("45");
                }
            }

            if (levelsunlocked5 < 6)
            {
                // Stage 5's second row starts here. Slot 6 loads 40 + 6 = "46" from its current or
                // passed button.
                GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked5 == 6 && GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfield16))
            {
                Application.LoadLevel("46");
            }
            if (levelsunlocked5 <= 6)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfieldu6))
                {
                    Application.LoadLevel("46");
                }
            }

            if (levelsunlocked5 < 7)
            {
                GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked5 == 7 && GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfield17))
            {
                Application.LoadLevel("47");
            }
            if (levelsunlocked5 <= 7)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfieldu7))
                {
                    Application.LoadLevel("47");
                }
            }

            if (levelsunlocked5 < 8)
            {
                GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked5 == 8 && GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfield18))
            {
                Application.LoadLevel("48");
            }
            if (levelsunlocked5 <= 8)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfieldu8))
                {
                    Application.LoadLevel("48");
                }
            }

            if (levelsunlocked5 < 9)
            {
                GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked5 == 9 && GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfield19))
            {
                Application.LoadLevel("49");
            }
            if (levelsunlocked5 <= 9)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfieldu9))
                {
                    Application.LoadLevel("49");
                }
            }

            if (levelsunlocked5 < 10)
            {
                GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked5 == 10 && GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfield110))
            {
                Application.LoadLevel("50");
            }
            if (levelsunlocked5 <= 10)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfieldu10))
                {
                    Application.LoadLevel("50");
                }
            }
        }
        if (state == 6)
        {
            anim.SetInteger("stage", 6);
            int W = Screen.width / 9;
            int H = Screen.height / 4;
            // Because stage 6's key is read on every pass, a value written while this grid is open
            // shows on the next pass without leaving the screen.
            levelsunlocked6 = PlayerPrefs.GetInt("levelunlock6");
            // back
            if (GUI.Button(new Rect(W * 0.1f, H * 0.1f, W, W), string.Empty, Menu1))
            {
                state = 0;
            }
            // play
            if (levelsunlocked6 <= 1 && GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfield11))
            {
                // Stage 6 starts at scene "51". Its last level loads "60", the highest scene this
                // menu opens.
                Application.LoadLevel("51");
            }
            if (levelsunlocked6 <= 1)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 1, W, W), string.Empty, textfieldu1))
                {
                    Application.LoadLevel("51");
                }
            }

            if (levelsunlocked6 < 2)
            {
                GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked6 == 2 && GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfield12))
            {
                Application.LoadLevel("52");
            }

            if (levelsunlocked6 <= 2)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 1, W, W), string.Empty, textfieldu2))
                {
                    Application.LoadLevel("52");
                }
            }

            if (levelsunlocked6 < 3)
            {
                GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, locked1);
            }

            if (levelsunlocked6 == 3 && GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfield13))
            {
                Application.LoadLevel("53");
            }

            if (levelsunlocked6 <= 3)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 1, W, W), string.Empty, textfieldu3))
                {
                    Application.LoadLevel("53");
                }
            }

            if (levelsunlocked6 < 4)
            {
                GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked6 == 4 && GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfield14))
            {
                Application.LoadLevel("54");
            }
            if (levelsunlocked6 <= 4)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 1, W, W), string.Empty, textfieldu4))
                {
                    Application.LoadLevel("54");
                }
            }

            if (levelsunlocked6 < 5)
            {
                GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, locked1);
            }
            if (levelsunlocked6 == 5 && GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfield15))
            {
                Application.LoadLevel("55");
            }
            if (levelsunlocked6 <= 5)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 1, W, W), string.Empty, textfieldu5))
                {
                    Application.LoadLevel("55");
                }
            }

            if (levelsunlocked6 < 6)
            {
                GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked6 == 6 && GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfield16))
            {
                // Slot 6 of the last stage loads 50 + 6 = "56" from the second row's first square.
                Application.LoadLevel("56");
            }
            if (levelsunlocked6 <= 6)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 1, H * 2, W, W), string.Empty, textfieldu6))
                {
                    Application.LoadLevel("56");
                }
            }

            if (levelsunlocked6 < 7)
            {
                GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked6 == 7 && GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfield17))
            {
                Application.LoadLevel("57");
            }
            if (levelsunlocked6 <= 7)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 2.5f, H * 2, W, W), string.Empty, textfieldu7))
                {
                    Application.LoadLevel("57");
                }
            }

            if (levelsunlocked6 < 8)
            {
                GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked6 == 8 && GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfield18))
            {
                Application.LoadLevel("58");
            }
            if (levelsunlocked6 <= 8)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 4, H * 2, W, W), string.Empty, textfieldu8))
                {
                    Application.LoadLevel("58");
                }
            }

            if (levelsunlocked6 < 9)
            {
                GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked6 == 9 && GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfield19))
            {
                Application.LoadLevel("59");
            }
            if (levelsunlocked6 <= 9)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 5.5f, H * 2, W, W), string.Empty, textfieldu9))
                {
                    Application.LoadLevel("59");
                }
            }

            if (levelsunlocked6 < 10)
            {
                GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, locked1);
            }
            if (levelsunlocked6 == 10 && GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfield110))
            {
                // The highest-numbered scene this class loads. When levelunlock6 is exactly 10,
                // this square is the only current one in the grid.
                Application.LoadLevel("60");
            }
            if (levelsunlocked6 <= 10)
            {

            }
            else
            {
                if (GUI.Button(new Rect(W * 7, H * 2, W, W), string.Empty, textfieldu10))
                {
                    // For values of 11 and up, the last slot of stage 6 stays replayable here with
                    // textfieldu10.
                    Application.LoadLevel("60");
                }
            }
        }
    }
}
