using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes, built in code with the values the editor would hold: MainMenu, then "1" to "60", all
/// levels on one layout with the controller and fader of their stage.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps a second call from appending a second copy of the list.
        Engine.levels.Clear();
        Engine.levels.Add("MainMenu");
        for (int n = 1; n <= 60; n++) Engine.levels.Add(n.ToString());
        Engine.loader = Build;
    }

    public static void Build(string name)
    {
        // Any other name is parsed as a level number; a name that is not an integer makes
        // int.Parse throw.
        if (name == "MainMenu") Menu();
        else Level(int.Parse(name));
    }

    static void Menu()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<Animator>();
        GameObject touch = new GameObject("Touch to start");
        touch.AddComponent<SpriteRenderer>();
        MenuGUI menu = Add<MenuGUI>(new GameObject("Menu"));
        menu.cam = cam;
        menu.Touch = touch.GetComponent<SpriteRenderer>();
        GameObject enemy = Box("Menu enemy", 8, -3, 1, 1);
        enemy.AddComponent<Animator>();
        Add<Enemyshootingmenu>(enemy).prefab = Bullet();
    }

    static void Level(int n)
    {
        // With each collider centred on its position, the floor pieces meet edge to edge: ground
        // -5 to 20, stop platform 20 to 23, ground 23 to 62, the falling-death gap 62 to 66, then
        // ground 66 to 120.
        Box("Ground", 7.5f, -1, 25, 2);
        Box("Stop platform", 21.5f, -1, 3, 2, "Stop");
        Box("Ground", 42.5f, -1, 39, 2);
        Hazard<NailHazard>("Nail", 35.5f, "Enemy");
        GameObject barrel = Box("Barrel", 50.5f, 1, 1, 2, "Enemy");
        barrel.layer = 11;
        barrel.AddComponent<Animator>();
        barrel.AddComponent<Barrell>();
        // The trigger sits over the gap, above a pit floor tagged FallingDeath.
        Add<FallingDeath>(Box("Falling death", 64, -4, 4, 4)).collider.isTrigger = true;
        Box("Pit floor", 64, -7, 8, 2, "FallingDeath");
        Box("Ground", 93, -1, 54, 2);
        Hazard<SimpleNailHazard>("Spikes", 80.5f, "Death");
        Box("Finish", 110.5f, 2, 1, 4, "Finish");
        // Only level 12 puts the shooter before the finish at 110.5; every other level places it 5
        // units past it.
        GameObject shooter = Box("Shooter", n == 12 ? 100.5f : 115.5f, 0.5f, 1, 1, "Enemy");
        shooter.layer = 11;
        shooter.AddComponent<Animator>();
        Add<Enemyshooting>(shooter).prefab = Bullet();

        // The button at (16, 9) works the door at (18, 9): ObjectHighlighter gets the door's
        // Animator, and the button is a trigger with a clip named door.
        GameObject door = At(new GameObject("Door"), 18, 9);
        door.AddComponent<Animator>();
        GameObject button = Box("Button", 16, 9, 1, 1, "Button");
        button.collider.isTrigger = true;
        button.AddComponent<Animator>();
        button.AddComponent<AudioSource>().clip = new AudioClip { name = "door" };
        Add<ObjectHighlighter>(button).ani = door.GetComponent<Animator>();

        GameObject cam = At(new GameObject("Main Camera"), 10, 3, -10);
        cam.AddComponent<Camera>().orthographicSize = 8;
        cam.AddComponent<CameraTouch>();
        GameObject projectile = At(new GameObject("Projectile"), 4, 9, -5);
        projectile.AddComponent<Rigidbody>();
        projectile.AddComponent<SpriteRenderer>();
        projectile.AddComponent<Projectile>();

        // Tagged Fade and given the Animator whose fadeout bool the fader sets.
        GameObject fade = new GameObject("Fade") { tag = "Fade" };
        fade.AddComponent<Animator>();
        Add(fade, Fader(n));
        Player(n);

        if (n == 1)
        {
            GameObject caption = new GameObject("Speech");
            Add<Speech1>(caption).speechout = caption.AddComponent<GUIText>();
        }
    }

    // Level k of its stage: levelcheck = k, levelunlock = k + 1.
    static void Player(int n)
    {
        GameObject player = At(new GameObject("Player") { tag = "Player" }, 2, 1.5f);
        player.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<ParticleEmitter>();
        player.AddComponent<LineRenderer>().enabled = false;
        // The gun starts 0.5 right of the player; once parented it keeps that offset as the player
        // moves.
        GameObject gun = At(new GameObject("Gun"), 2.5f, 1.5f);
        gun.transform.parent = player.transform;
        MonoBehaviour controller = Add(player, Controller(n));
        // Example: level 23 gives levelcheck 22 % 10 + 1 = 3 and levelunlock 4; level 20 gives 10
        // and 11.
        Set(controller, "levelcheck", (n - 1) % 10 + 1);
        Set(controller, "levelunlock", (n - 1) % 10 + 2);
        // Set skips names the controller lacks, so each controller gets the gun transform under
        // whichever of these public fields it declares.
        foreach (string field in new[] { "gun", "GunMuzzle", "GunTransform" }) Set(controller, field, gun.transform);
    }

    static Type Controller(int n)
    {
        // Levels 30 and 60 get controllers of their own, while Fader puts 30 with 21 to 29 and
        // gives 60 its own fader.
        if (n <= 10) return typeof(PlayerMovement);
        if (n <= 20) return typeof(PlayerMovement2);
        if (n <= 29) return typeof(PlayerMovement3);
        if (n == 30) return typeof(PlayerMovement4);
        if (n <= 40) return typeof(PlayerMovement5);
        if (n <= 50) return typeof(PlayerMovement6);
        return n <= 59 ? typeof(PlayerMovement7) : typeof(PlayerMovement71);
    }

    static Type Fader(int n)
    {
        if (n <= 10) return typeof(Fading1);
        if (n <= 20) return typeof(Fading2);
        if (n <= 30) return typeof(Fading3);
        if (n <= 40) return typeof(Fading4);
        if (n <= 50) return typeof(Fading);
        return n <= 59 ? typeof(Fading5) : typeof(Fading51);
    }

    // A hazard with its low child; both carry colliders.
    static void Hazard<T>(string name, float x, string tag) where T : MonoBehaviour, new()
    {
        GameObject hazard = Box(name, x, 0.5f, 1, 1, tag);
        hazard.AddComponent<Animator>();
        Box("Nail - low", x, 0.25f, 1, 0.5f).transform.parent = hazard.transform;
        hazard.AddComponent<T>();
    }

    // The bullet prefab: out of play until Instantiate clones it.
    static GameObject Bullet()
    {
        GameObject bullet = new GameObject("Bullet") { tag = "bullet", active = false };
        bullet.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Bullet>();
        return bullet;
    }

    static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged")
    {
        GameObject box = At(new GameObject(name) { tag = tag }, x, y);
        box.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return box;
    }

    static GameObject At(GameObject o, float x, float y, float z = 0)
    {
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static T Add<T>(GameObject o) where T : MonoBehaviour { return (T)Add(o, typeof(T)); }

    // Every public GUIStyle field gets a style named after it; audios gets clip0 to clip7.
    static MonoBehaviour Add(GameObject o, Type type)
    {
        // GetFields lists public fields only; each style is named after its field, and that name
        // is what GUI.Button records for the screen command.
        MonoBehaviour behaviour = (MonoBehaviour)o.AddComponent(type);
        foreach (FieldInfo field in type.GetFields())
            if (field.FieldType == typeof(GUIStyle)) field.SetValue(behaviour, new GUIStyle(field.Name));
        AudioClip[] clips = new AudioClip[8];
        for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip { name = "clip" + i };
        // Eight named clips go into a public audios field where the type has one; Set skips types
        // without it.
        Set(behaviour, "audios", clips);
        return behaviour;
    }

    static void Set(object target, string field, object value)
    {
        FieldInfo info = target.GetType().GetField(field);
        // A missing or non-public field is skipped silently; a value of the wrong type makes
        // SetValue throw.
        if (info != null) info.SetValue(target, value);
    }
}
