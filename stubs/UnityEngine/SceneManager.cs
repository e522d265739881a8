// Plain stand-in of the Unity engine's player loop, and the host side that example/ and tests/
// use in the engine's place: wake a scene, run frames, press a key, start afresh.
// Lifecycle as Unity documents it: Awake then OnEnable when an object first becomes active in the
// hierarchy, OnEnable/OnDisable on every later change, Start once before the first Update.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Seconds of one frame.</summary>
        public const float frameTime = 0.02f;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float left;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<GameObject> doomed = new List<GameObject>();

        /// <summary>Makes the roots part of the running scene: every Awake and OnEnable of the active objects runs now, every Start in the first frame.</summary>
        public static void Wake(params GameObject[] roots)
        {
            foreach (GameObject root in roots)
            {
                root.live = true;
                if (root.activeSelf)
                {
                    Activate(root, true);
                }
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < (int)System.Math.Round(seconds / frameTime); i++)
            {
                Frame();
            }
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.down = key;
            Frame();
        }

        /// <summary>Forgets the scene, its timers and the time scale; the saved prefs are read again from their file.</summary>
        public static void Reset()
        {
            behaviours.Clear();
            timers.Clear();
            doomed.Clear();
            Time.timeScale = 1;
            Input.down = null;
            RemoteSettings.Clear();
            PlayerPrefs.path = PlayerPrefs.path;
        }

        static void Frame()
        {
            float dt = Time.deltaTime;
            foreach (Timer t in timers.ToArray())
            {
                if ((t.left -= dt) <= 0.0001f && timers.Remove(t))
                {
                    if (t.routine == null)
                    {
                        t.owner.Call(t.method);
                    }
                    else
                    {
                        Step(t);
                    }
                }
            }

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    b.Call("Update");
                }
            }

            Input.down = null;
            foreach (GameObject go in doomed.ToArray())
            {
                go.SetActive(false);
                go.transform.SetParent(null);
                Forget(go);
            }

            doomed.Clear();
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || !b.enabled)
                {
                    continue;
                }

                if (on)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        behaviours.Add(b);
                        b.Call("Awake");
                    }

                    b.Call("OnEnable");
                }
                else if (b.awoken)
                {
                    timers.RemoveAll(t => t.owner == b && t.routine != null);
                    b.Call("OnDisable");
                }
            }

            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                if (child.activeSelf && go.activeInHierarchy == on)
                {
                    Activate(child, on);
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time)
        {
            timers.Add(new Timer { owner = owner, method = method, left = time });
        }

        internal static void Begin(MonoBehaviour owner, IEnumerator routine)
        {
            Step(new Timer { owner = owner, routine = routine });
        }

        static void Step(Timer t)
        {
            if (t.routine.MoveNext())
            {
                t.left = t.routine.Current is WaitForSeconds w ? w.seconds : 0;
                timers.Add(t);
            }
        }

        internal static void Doom(GameObject go)
        {
            doomed.Add(go);
        }

        /// <summary>Drops the scripts of a destroyed object with their timers.</summary>
        static void Forget(GameObject go)
        {
            foreach (Component c in go.components)
            {
                behaviours.Remove(c as MonoBehaviour);
                timers.RemoveAll(t => t.owner == c);
            }

            for (int i = 0; i < go.transform.childCount; i++)
            {
                Forget(go.transform.GetChild(i).gameObject);
            }
        }
    }
}
