// Working replacement for the touch-input package (EasyTouch, its ETCInput joystick and the
// FingerTouch marker of its examples), written from what the game calls: an EasyTouch component in
// the scene turns the device's touches into touch-start, tap and double-tap gestures and picks
// the object under the finger with a ray from Camera.main, then from each added camera.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public int fingerIndex;
        public GameObject pickedObject;
        internal Vector2 position;

        /// <summary>The touch's point z units in front of the camera.</summary>
        public Vector3 GetTouchToWorldPoint(float z) => Camera.main.ScreenToWorld(position, z);
    }

    public class EasyTouch : MonoBehaviour
    {
        const float TapSeconds = 0.5f, DoubleTapSeconds = 0.3f, NearPixels = 20;
        public static event Action<Gesture> On_TouchStart, On_SimpleTap, On_DoubleTap;
        static readonly List<Camera> cameras = new List<Camera>();
        static bool autoSelect = true, autoUpdate = true;
        static LayerMask pickableLayers = 1;
        readonly Dictionary<int, (Vector2 start, float time, GameObject picked)> fingers = new Dictionary<int, (Vector2, float, GameObject)>();
        (Vector2 position, float time)? lastTap;

        internal static void Reset()
        {
            cameras.Clear();
            (autoSelect, autoUpdate, pickableLayers) = (true, true, 1);
        }

        public static void AddCamera(Camera cam, bool guiCam)
        {
            if (!cameras.Contains(cam)) cameras.Add(cam);
        }

        public static void RemoveCamera(Camera cam) => cameras.Remove(cam);
        public static void SetEnableAutoSelect(bool enable) => autoSelect = enable;
        public static void SetAutoUpdatePickedObject(bool value) => autoUpdate = value;
        public static LayerMask Get3DPickableLayer() => pickableLayers;
        public static void Set3DPickableLayer(LayerMask mask) => pickableLayers = mask;

        static GameObject Pick(Vector2 position)
        {
            if (!autoSelect) return null;
            foreach (Camera cam in new[] { Camera.main }.Concat(cameras).Where(c => c != null)) {
                if (Physics.Raycast(cam.ScreenRay(position), out RaycastHit hit, float.MaxValue, pickableLayers)) {
                    return hit.collider.gameObject;
                }
            }
            return null;
        }

        static bool Near(Vector2 a, Vector2 b) => Math.Abs(a.x - b.x) <= NearPixels && Math.Abs(a.y - b.y) <= NearPixels;

        void Update()
        {
            foreach (Touch t in Input.touches.ToList()) {
                if (t.began) fingers[t.finger] = (t.position, Time.time, Pick(t.position));
                if (!fingers.TryGetValue(t.finger, out var f)) continue;
                var gesture = new Gesture { fingerIndex = t.finger, position = t.position, pickedObject = autoUpdate ? Pick(t.position) : f.picked };
                if (t.began) On_TouchStart?.Invoke(gesture);
                if (!t.ended) continue;
                fingers.Remove(t.finger);
                if (Time.time - f.time > TapSeconds || !Near(t.position, f.start)) continue;
                if (lastTap is { } last && Time.time - last.time <= DoubleTapSeconds && Near(t.position, last.position)) {
                    lastTap = null;
                    On_DoubleTap?.Invoke(gesture);
                } else {
                    lastTap = (t.position, Time.time);
                    On_SimpleTap?.Invoke(gesture);
                }
            }
        }
    }
}

/// <summary>The marker that follows one finger at its distance from the camera, removed when the finger lifts.</summary>
public class FingerTouch : MonoBehaviour
{
    int finger;
    float depth;

    public void InitTouch(int ind)
    {
        finger = ind;
        Transform cam = Camera.main.transform;
        depth = Vector3.Dot(transform.position - cam.position, cam.forward);
    }

    void Update()
    {
        Touch t = Input.touches.FirstOrDefault(x => x.finger == finger);
        if (t == null || t.ended) {
            Destroy(gameObject);
        } else {
            transform.position = Camera.main.ScreenToWorld(t.position, depth);
        }
    }
}

/// <summary>The on-screen joystick's axes; the start sets them from the player's input.</summary>
public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}
