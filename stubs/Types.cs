// A stand-in for the Unity engine: values, time, the engine's components and attributes that the game's
// scripts use. Not Unity's code; plain, with no renderer, audio output or physics beyond box overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static readonly Vector3 zero = default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        /// <summary>
        /// Moves at most maxDistanceDelta toward the target, landing on it when that close.
        /// </summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, distance = MathF.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = default;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static readonly Color white = new Color(1f, 1f, 1f, 1f);
        public static readonly Color red = new Color(1f, 0f, 0f, 1f);
        public static readonly Color gray = new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float unscaledDeltaTime;
        public static int frameCount;

        /// <summary>
        /// The frame step times timeScale; at timeScale 0 nothing moves.
        /// </summary>
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// Excludes the upper bound.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        /// <summary>
        /// The host that can end (example/) listens here.
        /// </summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    public class SerializeField : Attribute { }

    public class CreateAssetMenu : Attribute
    {
        public string menuName;
        public string fileName;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Collider2D : Component { }

    /// <summary>
    /// A box at its object's position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Rigidbody2D : Component { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Each play is recorded here, so the host can say which sound played.
        /// </summary>
        public static readonly List<AudioSource> played = new List<AudioSource>();

        public void Play() => played.Add(this);
    }
}
