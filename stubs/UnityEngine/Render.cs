// Stand-in for the engine's rendering side (Animator, Renderer, Material, Sprite, Camera,
// RectTransformUtility) and its immediate-mode GUI (GUI, GUILayout). Nothing is drawn: an animation
// that plays is printed, a camera only projects points, and the GUI only lays out and answers clicks.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Plays a state; a normalized time of 0 starts it from its first frame.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Debug.Log(gameObject.name + " plays " + stateName + (normalizedTime == 0 ? " from its first frame" : ""));
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component Copy()
        {
            var r = (Renderer)base.Copy();
            r.material = new Material { color = material.color };
            return r;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>A pinhole camera on a screen of 800 by 600 pixels, y up, with a 60 degree view.</summary>
    public class Camera : Behaviour
    {
        public const float Width = 800, Height = 600;
        static readonly float focal = Height / 2 / (float)Math.Tan(Math.PI / 6);

        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        internal Vector3 WorldToScreen(Vector3 world)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3(Width / 2 + p.x * focal / p.z, Height / 2 + p.y * focal / p.z, p.z);
        }

        internal Vector3 ScreenToWorld(Vector2 screen, float depth) => transform.position +
            transform.rotation * new Vector3((screen.x - Width / 2) * depth / focal, (screen.y - Height / 2) * depth / focal, depth);

        internal Ray ScreenRay(Vector2 screen) => new Ray(transform.position, ScreenToWorld(screen, 1) - transform.position);
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            Vector3 p = cam.WorldToScreen(worldPoint);
            return new Vector2(p.x, p.y);
        }

        /// <summary>For a screen-space overlay canvas: a UI object's position is in screen pixels.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }

    /// <summary>Immediate-mode GUI: a click lands in the next frame's OnGUI; typed text goes into the text field last clicked.</summary>
    public static class GUI
    {
        static Vector2? nextClick;
        static string nextText;
        internal static Vector2? click;
        internal static string typed;
        internal static int control, focus;

        public static bool Button(Rect position, string text) => click.HasValue && position.Contains(click.Value);

        internal static void Click(Vector2 point) => nextClick = point;
        internal static void Type(string text) => nextText = (nextText ?? "") + text;

        internal static void BeginFrame()
        {
            (click, typed, nextClick, nextText, control) = (nextClick, nextText, null, null, 0);
        }

        internal static void Reset()
        {
            BeginFrame();
            BeginFrame();
            focus = 0;
        }
    }

    /// <summary>Lays controls out top-down, one row of 30 pixels each, 300 pixels wide.</summary>
    public static class GUILayout
    {
        static float y;
        internal static void Begin() => y = 0;

        static Rect Row()
        {
            y += 30;
            return new Rect(0, y - 30, 300, 30);
        }

        public static void Label(string text) => Row();
        public static bool Button(string text) => GUI.Button(Row(), text);
        public static void Space(float pixels) => y += pixels;

        public static string TextField(string text)
        {
            Rect r = Row();
            int id = ++GUI.control;
            if (GUI.click.HasValue && r.Contains(GUI.click.Value)) GUI.focus = id;
            return GUI.focus == id && GUI.typed != null ? text + GUI.typed : text;
        }
    }
}
