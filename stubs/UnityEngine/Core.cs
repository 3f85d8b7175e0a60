// Stand-in for the Unity engine: objects, components, behaviours and their messages, the frame loop
// that a host drives (Engine), time and transforms. Not Unity's code; only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Equality here is plain reference equality, unlike Unity, whose Object overloads == so that a
    /// destroyed object equals null.
    /// </summary>
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        readonly List<Component> m_components = new List<Component>();

        public Transform transform { get; }
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            s_objects.Add(this);
        }

        internal List<MonoBehaviour> behaviours => m_components.OfType<MonoBehaviour>().ToList();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            m_components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
                behaviour.Enable();
            return component;
        }

        public T GetComponent<T>() where T : class => m_components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            activeSelf = value;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (value)
                    behaviour.Enable();
                else
                    behaviour.Disable();
            }
        }

        /// <summary>
        /// Every behaviour gets the message even while the object is inactive, and a message no
        /// behaviour takes is dropped silently. Unity sends nothing to inactive objects and by
        /// default logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Call(methodName, value);
        }
    }

    public class MonoBehaviour : Component
    {
        readonly List<(string name, IEnumerator steps)> m_routines = new List<(string, IEnumerator)>();
        bool m_awake;
        internal bool m_started;

        internal void Enable()
        {
            if (!m_awake)
            {
                m_awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Disable()
        {
            m_routines.Clear();
            Call("OnDisable");
        }

        internal object Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        /// <summary>
        /// The routine runs at once up to its first yield, then one step per frame after Update.
        /// Whatever it yields is ignored, so a WaitForSeconds waits one frame here, unlike Unity,
        /// which waits the given time.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            (string, IEnumerator) routine = (methodName, (IEnumerator)Call(methodName));
            m_routines.Add(routine);
            Resume(routine);
        }

        public void StopCoroutine(string methodName) => m_routines.RemoveAll(routine => routine.name == methodName);

        // A routine stopped while it runs, or before its turn, goes no further.
        void Resume((string, IEnumerator steps) routine)
        {
            if (m_routines.Contains(routine) && !routine.steps.MoveNext())
                m_routines.Remove(routine);
        }

        internal void ResumeCoroutines() => m_routines.ToList().ForEach(Resume);
    }

    /// <summary>
    /// The engine's part that a host drives: one Step is one frame.
    /// </summary>
    public static class Engine
    {
        const float k_fixedDeltaTime = 0.02f;
        static int s_fixedSteps;

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            int fixedSteps = (int)(Time.time / k_fixedDeltaTime + 0.001f) - s_fixedSteps;
            s_fixedSteps += fixedSteps;

            ForEachActive(behaviour =>
            {
                if (!behaviour.m_started)
                {
                    behaviour.m_started = true;
                    behaviour.Call("Start");
                }
            });
            for (int i = 0; i < fixedSteps; i++)
                ForEachActive(behaviour => behaviour.Call("FixedUpdate"));
            ForEachActive(behaviour => behaviour.Call("Update"));
            ForEachActive(behaviour => behaviour.ResumeCoroutines());
        }

        static void ForEachActive(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour behaviour in GameObject.s_objects.ToList().SelectMany(gameObject => gameObject.behaviours))
            {
                if (behaviour.gameObject.activeSelf)
                    action(behaviour);
            }
        }

        /// <summary>
        /// Forgets every object and puts time and the engine's settings back as at launch.
        /// </summary>
        public static void Reset()
        {
            GameObject.s_objects.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            s_fixedSteps = 0;
            RenderSettings.skybox = null;
            RenderSettings.ambientSkyColor = default;
            Application.quitRequested = false;
            Application.isEditor = false;
            Cursor.visible = true;
            Input.s_keys.Clear();
            Gizmos.icons.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class Transform : Component
    {
        Transform m_parent;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => m_parent;
            set
            {
                if (value == this)
                    return;
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                m_parent = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform root => m_parent == null ? this : m_parent.root;

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
            set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
            set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        Vector3 TransformPoint(Vector3 point)
        {
            Vector3 scaled = new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            return position + rotation * scaled;
        }

        Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        public void LookAt(Transform target) => LookAt(target.position);

        /// <summary>
        /// Turns forward (Z) toward the point with Y up; no turn when the point is this position.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            float distance = direction.magnitude;
            if (distance == 0)
                return;
            float pitch = -(float)Math.Asin(Math.Clamp(direction.y / distance, -1, 1));
            float yaw = (float)Math.Atan2(direction.x, direction.z);
            rotation = Quaternion.Euler(pitch * Mathf.Rad2Deg, yaw * Mathf.Rad2Deg, 0);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        /// <summary>
        /// Turns about the local axis by an angle in radians.
        /// </summary>
        public void RotateAroundLocal(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
    }
}
