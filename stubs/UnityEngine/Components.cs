// Plain stand-ins of the Unity components that src/ uses: camera, sprite, sound and animator.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main;
        public float orthographicSize = 6;

        public Camera()
        {
            main = this;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
        public bool enabled = true;
    }

    /// <summary>Each Play prints "sound: name" so that a player of the example hears it.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("sound: " + gameObject.name);
        }

        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Plays the clip given for its object becoming active, and the clip given for a trigger when that
    /// trigger is set: each clip's events call the named methods of this object in order as unscaled
    /// time passes.
    /// </summary>
    public class Animator : MonoBehaviour
    {
        public List<(float time, string method)> clip = new List<(float time, string method)>();
        public Dictionary<string, List<(float time, string method)>> triggers = new Dictionary<string, List<(float time, string method)>>();
        List<(float time, string method)> playing = new List<(float time, string method)>();
        float clock;

        /// <summary>No clip here depends on a parameter, so the value is not kept.</summary>
        public void SetInteger(string name, int value)
        {
        }

        public void SetTrigger(string name)
        {
            if (triggers.TryGetValue(name, out var events))
            {
                Play(events);
            }
        }

        void OnEnable() => Play(clip);

        void Play(List<(float time, string method)> events)
        {
            playing = new List<(float time, string method)>(events);
            clock = 0;
        }

        void Update()
        {
            clock += Time.unscaledDeltaTime;
            while (playing.Count > 0 && playing[0].time <= clock + 0.0001f)
            {
                string method = playing[0].method;
                playing.RemoveAt(0);
                gameObject.SendMessage(method);
            }
        }
    }
}
