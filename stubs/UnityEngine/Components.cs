// A plain stand-in for the Unity engine: animators, sound, renderers and the immediate-mode GUI.
// Nothing is drawn; the state each part holds is what the start shows.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class AudioClip : Object { }

    // Playing a clip prints its name.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { Debug.Log("sound " + (clip == null ? "none" : clip.name)); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUIStyle
    {
        public string name;
        public GUIStyle(string name) { this.name = name; }
    }

    public static class GUI
    {
        // A button is pressed in the pass of a frame whose mouse button 0 went down inside it
        // (GUI rects count y from the top); the first button pressed takes the click.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.buttons.Add(new KeyValuePair<string, Rect>(style == null ? "" : style.name, position));
            if (!Engine.click || !position.Contains(new Vector2(Input.mouse.x, Screen.height - Input.mouse.y))) return false;
            Engine.click = false;
            return true;
        }
    }
}
