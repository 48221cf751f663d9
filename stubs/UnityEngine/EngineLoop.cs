// Stand-in for the Unity engine: the player loop (stand-in only API) and Time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Moves the stand-in engine forward. One Step is one frame: time advances, rigidbodies move by their
    /// velocity, behaviours get Start (once) and Update, then OnGUI, coroutines resume, onStep is raised
    /// and the delayed Destroy calls that are due run.
    /// </summary>
    public static class EngineLoop
    {
        public static float frameTime = 1f / 30f;

        internal static event Action<float> onStep;

        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();

        internal static void Register(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null)
            {
                s_Behaviours.Add(m);
            }
            Rigidbody r = c as Rigidbody;
            if (r != null)
            {
                s_Bodies.Add(r);
            }
            Collider col = c as Collider;
            if (col != null)
            {
                s_Colliders.Add(col);
            }
        }

        internal static void Unregister(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null)
            {
                s_Behaviours.Remove(m);
            }
            Rigidbody r = c as Rigidbody;
            if (r != null)
            {
                s_Bodies.Remove(r);
            }
            Collider col = c as Collider;
            if (col != null)
            {
                s_Colliders.Remove(col);
            }
        }

        internal static void AddCoroutine(Coroutine co)
        {
            s_Coroutines.Add(co);
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / frameTime));
            for (int i = 0; i < frames; i++)
            {
                Step(frameTime);
            }
        }

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();

            // Bodies move once per frame by their velocity alone, with no gravity, drag or
            // collisions, unlike Unity, whose physics steps on the fixed timestep.
            foreach (Rigidbody r in s_Bodies.ToArray())
            {
                if (r && r.gameObject.activeInHierarchy)
                {
                    r.transform.position += r.velocity * Time.deltaTime;
                }
            }

            MonoBehaviour[] behaviours = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b && b.m_On && !b.m_Started)
                {
                    b.m_Started = true;
                    b.Send("Start");
                }
            }
            // Only Start, Update and OnGUI are sent, and OnGUI only once per frame; Unity also
            // sends FixedUpdate and LateUpdate and calls OnGUI once per GUI event.
            foreach (MonoBehaviour b in behaviours)
            {
                if (b && b.m_On && b.m_Started)
                {
                    b.Send("Update");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b && b.m_On && b.m_Started)
                {
                    b.Send("OnGUI");
                }
            }

            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.IsReady())
                {
                    co.Advance();
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);

            Action<float> handler = onStep;
            if (handler != null)
            {
                handler(deltaTime);
            }

            var due = s_Destroys.FindAll(d => d.Value <= Time.time);
            s_Destroys.RemoveAll(d => d.Value <= Time.time);
            foreach (var d in due)
            {
                if (d.Key)
                {
                    d.Key.DestroyNow();
                }
            }
            Input.EndFrame();
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; }

        static Time()
        {
            timeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // deltaTime follows the step as given, with no cap, unlike Unity, which limits it to
            // Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }
}
