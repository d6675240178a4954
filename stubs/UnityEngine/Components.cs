// Stand-in for the Unity engine's components that draw, animate, sound or collide: state holders only, no device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                // A tagged object without a Camera gets one added here, where Unity returns null.
                // With no tagged object g is null and this throws, where Unity returns null.
                return g.GetComponent<Camera>() ?? g.AddComponent<Camera>();
            }
        }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }
        /// <summary>
        /// This always maps as an unrotated orthographic camera that fills the screen. It ignores
        /// orthographic, fieldOfView and rect, which Unity's projection uses. For example, with
        /// orthographicSize 5 on a 1000-pixel-high screen, one pixel is 0.01 units.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 WorldToViewportPoint(Vector3 p) { return ScreenToViewportPoint(WorldToScreenPoint(p)); }
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -(normal.x * inPoint.x + normal.y * inPoint.y + normal.z * inPoint.z); }
        /// <summary>Where the ray meets the plane, as a distance along it; false when it runs parallel or away.</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float along = normal.x * ray.direction.x + normal.y * ray.direction.y + normal.z * ray.direction.z;
            float from = normal.x * ray.origin.x + normal.y * ray.origin.y + normal.z * ray.origin.z + distance;
            enter = Mathf.Abs(along) < 1e-6f ? 0 : -from / along;
            return Mathf.Abs(along) >= 1e-6f && enter >= 0;
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        /// <summary>
        /// This is the same object as material; Unity's material gives a per-renderer copy instead.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get; set; } = new Material[0];
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }
        public int sortingLayerID { get; set; }
        public bool receiveShadows { get; set; }
        /// <summary>
        /// Unity means seen by some camera; here only enabled and active count.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public override Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale);
                return new Bounds(transform.position, size);
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public enum LineTextureMode { Stretch, Tile }
    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];
        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public LineTextureMode textureMode { get; set; }
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 p) { points[index] = p; }
        public Vector3 GetPosition(int index) { return points[index]; }
        public void SetPositions(Vector3[] ps) { points = (Vector3[])ps.Clone(); }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public void Clear() { }
    }

    public class ParticleSystem : Component
    {
        // Plays on awake for its duration, from when this instance is made (a clone starts anew: the
        // holder is not copied); Stop and Pause end it.
        private readonly float[] playedAt = { Time.time };
        private bool stopped;
        public bool isPlaying { get { return !stopped && (loop || Time.time < playedAt[0] + duration); } }
        public bool isStopped { get { return !isPlaying; } }
        public bool loop { get; set; }
        public float duration { get; set; } = 1f;
        public void Play() { playedAt[0] = Time.time; stopped = false; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { stopped = true; }
        public void Stop(bool withChildren) { Stop(); }
        public void Pause() { stopped = true; }
        public void Clear() { }
        public void Simulate(float t) { }
    }

    public class RuntimeAnimatorController : Object { }
    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float time;
        public float normalizedTime { get { return time; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
    }
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private int state;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        /// <summary>
        /// This uses string.GetHashCode, so values need not match Unity's hashes and may change
        /// between runs.
        /// </summary>
        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
        public void Play(string stateName) { state = StringToHash(stateName); }
        public void Play(string stateName, int layer) { Play(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
        /// <summary>
        /// The trigger stays set until ResetTrigger; Unity clears it when a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
        /// <summary>
        /// The layer is ignored, and normalizedTime is always 1, so every state reads as finished
        /// at once.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { hash = state, time = 1f }; }
    }
    public class AnimationClip : Object { public float length { get; set; } }
    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This always returns true and never ends by itself; Unity returns false when no matching
        /// clip exists.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string name) { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
        public bool IsPlaying(string name) { return isPlaying; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This stays true until Stop or Pause, even after a non-looping clip would have ended in
        /// Unity.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }
    public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public virtual bool OverlapPoint(Vector2 p) { return false; }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; }
        public override bool OverlapPoint(Vector2 p)
        {
            Vector3 s = transform.lossyScale;
            Vector2 c = (Vector2)transform.position + offset;
            return Math.Abs(p.x - c.x) <= size.x * Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= size.y * Math.Abs(s.y) / 2;
        }
    }
    /// <summary>
    /// No OverlapPoint override, so a circle never takes part in Physics2D queries here.
    /// </summary>
    public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }
    public class Rigidbody2D : Component { public Vector2 velocity { get; set; } public bool isKinematic { get; set; } }
    public struct RaycastHit2D { public Collider2D collider { get; set; } public Vector2 point { get; set; } }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.OverlapPoint(point)).ToArray();
        }
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPointAll(point).FirstOrDefault(); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored: this returns only the collider at the origin, where Unity
            // casts along the direction.
            return new RaycastHit2D { collider = OverlapPoint(origin), point = origin };
        }
    }

    /// <summary>No network is reached here: a request ends at once with its error.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; error = "no network: " + url; }
        public string url { get; private set; }
        public string error { get; private set; }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public bool isDone { get { return true; } }
        public Texture2D texture { get { return new Texture2D(); } }
        public override bool keepWaiting { get { return false; } }
        public void Dispose() { }
    }
}
