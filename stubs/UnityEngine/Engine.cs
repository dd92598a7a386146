// Plain stand-in for the rest of the game engine that the scripts call: time, input, screen,
// logging, cameras, renderers, text, sound (no output), curves, waits and a web request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Escape,
        A,
        D,
        R,
        S,
        W,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    /// <summary>
    /// Simulated time: every frame lasts 1/60 s.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => 1f / 60;
        public static float maximumDeltaTime => 1f / 3;
        internal static float realtimeSinceStartup => Host.FrameCount / 60f;
        public static float timeSinceLevelLoad => (Host.FrameCount - Host.LoadFrame) / 60f;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.Held.Contains(key);

        /// <summary>
        /// True in the first frame that the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Host.Down.Contains(key);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        /// <summary>
        /// The page's address; empty outside a web page unless the host sets it.
        /// </summary>
        public static string absoluteURL { get; set; } = "";

        public static void Quit() => Host.Quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
            Console.WriteLine($"line {start} -> {end}");
        }
    }

    public static class Gizmos
    {
        public static void DrawRay(Vector3 from, Vector3 direction) => Console.WriteLine($"ray {from} -> {from + direction}");
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>
    /// A blank placeholder: a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    /// <summary>
    /// Plays nothing aloud: a clip counts as playing until its length has passed.
    /// </summary>
    public class AudioSource : Component
    {
        float _startedAt = float.NegativeInfinity;

        public AudioClip clip;

        public bool isPlaying => clip != null && Time.realtimeSinceStartup - _startedAt < clip.length;

        public void Play() => _startedAt = Time.realtimeSinceStartup;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public struct Keyframe
    {
        internal readonly float time;
        internal readonly float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        /// <summary>
        /// Straight between neighbouring keys, held at the first and last key's values outside them.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1];
                    var b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class YieldInstruction
    {
        internal virtual bool Waiting => false;
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly float _until;

        public WaitForSeconds(float seconds) => _until = Time.realtimeSinceStartup + seconds;

        internal override bool Waiting => Time.realtimeSinceStartup < _until;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        internal override bool Waiting => !isDone;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    /// <summary>
    /// A real HTTP POST of the form's fields. A frame that waits on it waits at most 0.1 s of real
    /// time for the answer.
    /// </summary>
    public class WWW : YieldInstruction
    {
        static readonly HttpClient Client = new HttpClient();
        readonly Task<string> _answer;

        public WWW(string url, WWWForm form) => _answer = Post(url, form);

        /// <summary>
        /// The answer's body; empty on failure.
        /// </summary>
        public string text => _answer.IsCompleted ? _answer.Result : "";

        internal override bool Waiting => !_answer.Wait(100);

        static async Task<string> Post(string url, WWWForm form)
        {
            try
            {
                var response = await Client.PostAsync(url, new FormUrlEncodedContent(form.Fields));
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return "";
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(params Type[] types)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}
