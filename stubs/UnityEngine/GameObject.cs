// Stand-in for the Unity engine (UnityEngine): GameObject, its components and the MonoBehaviour
// lifecycle, headless. Only the members that src/ calls, and what the scene stand-in, the host and
// the tests need. Awake runs when an object is first active, Start before the first Update, Update
// each frame while the object is active (see Headless for the frame loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject
    {
        public string name;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Headless.Objects.Add(this);
        }

        // UI の GameObject は RectTransform を持つ
        public Transform transform { get; }

        public bool activeSelf => active;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (active && !Headless.Loading) AwakeAll();
            return component;
        }

        // 非表示のオブジェクトでも見つかる
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!value)
            {
                // 非表示になったオブジェクトのコルーチンは止まる
                Headless.Routines.RemoveAll(r => r.Owner.gameObject == this);
            }
            else if (!Headless.Loading)
            {
                AwakeAll();
            }
        }

        internal void AwakeAll()
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                if (behaviour.Awoken) continue;
                behaviour.Awoken = true;
                behaviour.Call("Awake");
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 localEulerAngles;
        public Vector3 position;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax = new Vector2(1f, 1f);
    }

    public class Camera : Component
    {
        public Color backgroundColor;
    }

    public class Sprite
    {
        public string name;
    }

    public class MonoBehaviour : Component
    {
        internal bool Awoken;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeSelf)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Headless.Routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        // Awake, Start, Update は private でも名前で呼ばれる
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    /// <summary>
    /// A running coroutine. It runs at once up to its first yield; then null waits one frame,
    /// WaitForSeconds waits that much game time, and a yielded IEnumerator runs to its end before
    /// the outer one goes on.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour Owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        double resumeAt;
        int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            stack.Push(routine);
        }

        internal void Resume()
        {
            if (!Headless.Routines.Contains(this)) return;
            if (steppedFrame == Headless.FrameCount || Headless.Time + 1e-6 < resumeAt) return;
            Step();
        }

        internal void Step()
        {
            steppedFrame = Headless.FrameCount;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator inner)
                {
                    stack.Push(inner);
                    continue;
                }
                resumeAt = Headless.Time + ((top.Current as WaitForSeconds)?.Seconds ?? 0f);
                return;
            }
            Headless.Routines.Remove(this);
        }
    }
}
