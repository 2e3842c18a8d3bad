// Stand-in for the game engine's sound, animation, rendering, camera and immediate-mode GUI:
// blank art with a name, and one printed line for what a player would see or hear.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Texture2D : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public void EnableKeyword(string keyword) => StandIn.Print("[material] " + name + ": " + keyword + " on");
        public void DisableKeyword(string keyword) => StandIn.Print("[material] " + name + ": " + keyword + " off");
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1f;

        public void Play() => StandIn.Print("[sound] " + name + ": " + clip?.name);
        public void PlayOneShot(AudioClip clip) => StandIn.Print("[sound] " + name + ": " + clip?.name);
        public void Stop() => StandIn.Print("[sound] " + name + ": stop");
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class ScriptableObject : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }

    public class Animator : Component
    {
        internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        bool entered;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            StandIn.Print("[anim] " + this.name + ": " + name + " = " + value);
        }

        /// <summary>
        /// Only prints: the value is not stored, unlike Unity's Animator, which keeps the
        /// parameter.
        /// </summary>
        public void SetInteger(string name, int value) => StandIn.Print("[anim] " + this.name + ": " + name + " = " + value);
        public void SetTrigger(string name) => StandIn.Print("[anim] " + this.name + ": " + name);

        void OnEnable()
        {
            if (!entered)
            {
                entered = true;
                behaviours.ForEach(b => b.OnStateMachineEnter(this, 0));
            }
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        bool instanced;

        /// <summary>This renderer's own copies, named "NAME (Instance)".</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    instanced = true;
                    shared = shared.Select(m => new Material { name = m.name + " (Instance)" }).ToArray();
                }
                return (Material[])shared.Clone();
            }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        /// <summary>
        /// This and DynamicGI.UpdateEnvironment do nothing here, while Unity's versions update
        /// global illumination.
        /// </summary>
        public void UpdateGIMaterials() { }
    }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }

    public class ParticleSystem : Component
    {
        public void Emit(int count) => StandIn.Print("[particles] " + name + ": " + count);
    }

    public class Camera : Component
    {
        public bool orthographic;
        public float orthographicSize = 5f, fieldOfView = 60f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => StandIn.Objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        /// <summary>
        /// Records a line instead of drawing. The position and, for Label, the style are ignored,
        /// where Unity uses them to place and style what it draws.
        /// </summary>
        public static void DrawTexture(Rect position, Texture2D image) =>
            StandIn.gui.Add("texture " + image?.name + " alpha " + color.a.ToString("0.00", CultureInfo.InvariantCulture));

        public static void Label(Rect position, string text, GUIStyle style) => StandIn.gui.Add("label " + text);
    }
}
