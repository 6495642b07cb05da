// Stand-in for the game engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines and the Engine frame driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name = string.Empty;
        internal bool IsDestroyed;

        public string name
        {
            get
            {
                var component = this as Component;
                return component != null && !ReferenceEquals(component.gameObject, null) ? component.gameObject.name : _name;
            }
            set
            {
                var component = this as Component;
                if (component != null && !ReferenceEquals(component.gameObject, null))
                    component.gameObject.name = value;
                else
                    _name = value;
            }
        }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDestroyed;

        // Like the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other)
        {
            if (ReferenceEquals(other, null))
                return IsNull(this);
            var o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        private static Object Clone(Object original, Transform parent, Action<Transform> place)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            var component = original as Component;
            var source = component != null ? component.gameObject : original as GameObject;
            if (source == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy._name = original._name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            GameObject clone;
            GameObject.Suspended++;
            try
            {
                clone = GameObject.CloneHierarchy(source, map);
                clone.name = source.name + "(Clone)";
                if (parent != null)
                    clone.transform.SetParent(parent, false);
                if (place != null)
                    place(clone.transform);
            }
            finally
            {
                GameObject.Suspended--;
            }
            clone.RefreshHierarchy();
            return component != null ? map[component] : clone;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        // Takes effect at the end of the frame (or after t seconds), as in the engine.
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            Engine.PendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.CurrentTime + Math.Max(0f, t)));
        }

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var component = target as Component;
            var go = component != null ? component.gameObject : target as GameObject;
            // Any object is marked here, children included, unlike Unity, which only keeps root
            // objects and warns when given a child.
            if (go != null)
                go.KeepOnLoad = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            // Only components are gathered here, so FindObjectsOfType<GameObject>() always comes
            // back empty, unlike Unity, which returns the active game objects.
            return GameObject.All.Where(g => !g.IsDestroyed && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => g.Components.OfType<T>())
                .Where(c => !c.IsDestroyed)
                .ToArray();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal static int Suspended;
        internal readonly List<Component> Components = new List<Component>();
        internal bool KeepOnLoad;
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var t = new Transform();
            t.gameObject = this;
            Components.Add(t);
            All.Add(this);
            foreach (var type in components)
                AddComponent(type);
        }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
        /// defined is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)Components[0];
        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                var parent = transform.parent;
                return _activeSelf && !IsDestroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            RefreshHierarchy();
        }

        /// <summary>
        /// An undefined tag simply gives false in this stub, unlike Unity, which reports an error
        /// that the tag is not defined.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        // Awake/OnEnable/OnDisable for this object and its children after a change of state.
        internal void RefreshHierarchy()
        {
            if (Suspended > 0)
                return;
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToArray())
                behaviour.Refresh();
            foreach (var child in transform.Children.ToArray())
                child.gameObject.RefreshHierarchy();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (needed != null && needed != type && GetComponent(needed) == null)
                        AddComponent(needed);
                }
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                    ReplaceTransform(new RectTransform());
                return transform;
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null)
                behaviour.Refresh();
            return component;
        }

        private void ReplaceTransform(Transform replacement)
        {
            var old = transform;
            replacement.gameObject = this;
            replacement.CopyFrom(old);
            var parent = old.parent;
            if (parent != null)
                parent.Children[parent.Children.IndexOf(old)] = replacement;
            replacement.ParentTransform = parent;
            replacement.Children.AddRange(old.Children);
            foreach (var child in old.Children)
                child.ParentTransform = replacement;
            Components[0] = replacement;
            old.IsDestroyed = true;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false)
            => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(Components.OfType<T>());
            foreach (var child in transform.Children)
                child.gameObject.CollectInChildren(found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName) => Deliver(methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value)
            => Deliver(methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Deliver(methodName, null, false, options);

        // Calls the method of that name on every script of this object, with or without the value as it takes.
        private void Deliver(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (var behaviour in Components.OfType<MonoBehaviour>().ToArray())
            {
                var method = MonoBehaviour.FindMethod(behaviour.GetType(), methodName, true);
                if (method == null)
                    continue;
                received = true;
                var parameters = method.GetParameters();
                object[] args = null;
                if (parameters.Length == 1)
                {
                    var type = parameters[0].ParameterType;
                    args = new[] { hasValue && value != null ? value : (type.IsValueType ? Activator.CreateInstance(type) : null) };
                }
                MonoBehaviour.SafeInvoke(method, behaviour, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone._activeSelf = source._activeSelf;
            clone.tag = source.tag;
            map[source] = clone;
            var pairs = new List<KeyValuePair<Component, Component>>();
            foreach (var component in source.Components)
            {
                Component copy;
                if (component is Transform)
                {
                    if (component is RectTransform)
                        clone.AddComponent(typeof(RectTransform));
                    copy = clone.transform;
                    clone.transform.CopyFrom((Transform)component);
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.gameObject = clone;
                    clone.Components.Add(copy);
                    pairs.Add(new KeyValuePair<Component, Component>(component, copy));
                }
                map[component] = copy;
            }
            foreach (var child in source.transform.Children)
                CloneHierarchy(child.gameObject, map).transform.SetParent(clone.transform, false);
            foreach (var pair in pairs)
                ComponentCopier.Copy(pair.Key, pair.Value, map);
            return clone;
        }
    }

    // Field copy for Instantiate: what the engine serializes (public or [SerializeField] fields of scripts,
    // the state of engine components), with references to the original's own objects pointed at the clone's.
    internal static class ComponentCopier
    {
        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static void Copy(Component source, Component target, Dictionary<Object, Object> map)
        {
            var behaviour = source as Behaviour;
            if (behaviour != null)
                ((Behaviour)target).EnabledField = behaviour.EnabledField;
            for (var type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool engineType = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (var field in type.GetFields(flags))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                        continue;
                    if (!engineType && !field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
                        continue;
                    field.SetValue(target, Remap(field.GetValue(source), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return value;
            var obj = value as Object;
            if (!ReferenceEquals(obj, null))
                return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            // A UnityEvent field comes out as a new empty event here, unlike Unity, which copies
            // its persistent listeners into the clone.
            if (value is Events.UnityEventBase)
                return Activator.CreateInstance(value.GetType());
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (value is IList && type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                    list.Add(Remap(item, map));
                return list;
            }
            // The copy is shallow here, so lists and objects inside the nested value are shared
            // with the original and their Object references are not pointed at the clone. Unity
            // copies such values in full through serialization.
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType)
                return MemberwiseCloneMethod.Invoke(value, null);
            // A class not marked [Serializable] is shared by reference here, unlike Unity, which
            // does not serialize such a field, so its clone keeps the value set when the component
            // is constructed.
            return value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string value) => gameObject.CompareTag(value);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
    }

    public class Behaviour : Component
    {
        internal bool EnabledField = true;

        public bool enabled
        {
            get { return EnabledField; }
            set
            {
                if (EnabledField == value)
                    return;
                EnabledField = value;
                var behaviour = this as MonoBehaviour;
                if (behaviour != null)
                    behaviour.Refresh();
            }
        }

    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> Routines = new Stack<IEnumerator>();
        internal readonly IEnumerator Root;
        internal double ResumeAt;
        internal Coroutine WaitingFor;
        internal int LastFrame;
        internal bool Done;

        internal Coroutine(IEnumerator routine)
        {
            Root = routine;
            Routines.Push(routine);
        }

        internal bool Ready
            => !Done && LastFrame != Time.frameCount && Time.CurrentTime >= ResumeAt && (WaitingFor == null || WaitingFor.Done);

        // Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time, a nested
        // IEnumerator runs inside this one and a Coroutine is waited for.
        internal void Advance()
        {
            LastFrame = Time.frameCount;
            WaitingFor = null;
            while (Routines.Count > 0)
            {
                var top = Routines.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                {
                    Routines.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    Routines.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                    ResumeAt = Time.CurrentTime + wait.Seconds;
                else if (current is Coroutine other)
                    WaitingFor = other;
                return;
            }
            Done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();
        internal bool Awoken;
        internal bool Started;
        internal bool EnableNotified;
        internal readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal readonly List<Invocation> Invocations = new List<Invocation>();

        internal sealed class Invocation
        {
            internal string Method;
            internal double Due;
            internal float Rate;
        }

        internal bool IsLive => !IsDestroyed && EnabledField && gameObject.activeInHierarchy;

        // The most derived method of that name, whatever its visibility (zero parameters, or one when allowed).
        internal static MethodInfo FindMethod(Type type, string name, bool allowArgument)
        {
            var key = type.FullName + "." + name + (allowArgument ? "/1" : "/0");
            if (Methods.TryGetValue(key, out var found))
                return found;
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && !m.IsGenericMethod &&
                    (m.GetParameters().Length == 0 || (allowArgument && m.GetParameters().Length == 1)));
            }
            Methods[key] = found;
            return found;
        }

        // Like the engine, an exception thrown by a script is logged and the frame goes on.
        internal static void SafeInvoke(MethodInfo method, object target, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal void Call(string methodName)
        {
            var method = FindMethod(GetType(), methodName, false);
            if (method != null)
                SafeInvoke(method, this, null);
        }

        internal void Refresh()
        {
            if (IsDestroyed || GameObject.Suspended > 0)
                return;
            if (!Awoken && gameObject.activeInHierarchy)
            {
                Awoken = true;
                Call("Awake");
            }
            bool live = IsLive;
            if (live == EnableNotified)
                return;
            EnableNotified = live;
            if (!live && !gameObject.activeInHierarchy)
                StopAllCoroutines();
            Call(live ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// A method name with no matching method is ignored without a word when it falls due,
        /// unlike Unity, which logs that the method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time)
            => Invocations.Add(new Invocation { Method = methodName, Due = Time.CurrentTime + time, Rate = -1f });
        /// <summary>
        /// A repeat rate of zero or less is treated here as a single call, unlike Unity, which
        /// throws for a repeat rate that is not above a tiny positive minimum.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Invocations.Add(new Invocation { Method = methodName, Due = Time.CurrentTime + time, Rate = repeatRate });
        public void CancelInvoke() => Invocations.Clear();
        public void CancelInvoke(string methodName) => Invocations.RemoveAll(i => i.Method == methodName);

        internal void RunInvocations()
        {
            foreach (var invocation in Invocations.ToArray())
            {
                if (invocation.Due > Time.CurrentTime || !Invocations.Contains(invocation) || !IsLive)
                    continue;
                if (invocation.Rate > 0f)
                    invocation.Due += invocation.Rate;
                else
                    Invocations.Remove(invocation);
                Call(invocation.Method);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(routine);
            Coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }


        public void StopAllCoroutines()
        {
            foreach (var coroutine in Coroutines)
                coroutine.Done = true;
            Coroutines.Clear();
        }

        internal void RunCoroutines()
        {
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (IsLive && coroutine.Ready)
                    coroutine.Advance();
            }
            Coroutines.RemoveAll(c => c.Done);
        }

    }

    /// <summary>
    /// Stand-in extra, not engine API: drives frames for the start and the tests.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<KeyValuePair<Object, double>> PendingDestroys = new List<KeyValuePair<Object, double>>();

        // One frame: pending Starts, FixedUpdate (and rigidbody motion), Update, invokes, coroutines, LateUpdate, destroys.
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.BeginFrame(deltaTime);
            Input.BeginFrame();
            var behaviours = GameObject.All.ToArray().SelectMany(g => g.Components.OfType<MonoBehaviour>().ToArray()).ToArray();
            foreach (var b in behaviours)
            {
                if (b.IsLive && !b.Started)
                {
                    b.Started = true;
                    b.Call("Start");
                }
            }
            // FixedUpdate runs exactly once per step here, with the step's own delta, unlike
            // Unity, which runs it zero or more times per frame at a fixed timestep.
            ForLive(behaviours, b => b.Call("FixedUpdate"));
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                body.Move(Time.deltaTime);
            ForLive(behaviours, b => b.Call("Update"));
            ForLive(behaviours, b => b.RunInvocations());
            ForLive(behaviours, b => b.RunCoroutines());
            ForLive(behaviours, b => b.Call("LateUpdate"));
            ProcessDestroys();
            Input.EndFrame();
        }

        private static void ForLive(MonoBehaviour[] behaviours, Action<MonoBehaviour> action)
        {
            foreach (var b in behaviours)
            {
                if (b.IsLive && b.Started)
                    action(b);
            }
        }

        public static void Run(int frames, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++)
                Step(deltaTime);
        }

        // Drops every object without callbacks; time, input, scene records and the social platform start over.
        public static void Reset()
        {
            foreach (var go in GameObject.All)
            {
                go.IsDestroyed = true;
                foreach (var component in go.Components)
                    component.IsDestroyed = true;
            }
            GameObject.All.Clear();
            GameObject.Suspended = 0;
            PendingDestroys.Clear();
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            Social.Active = null;
        }

        private static void ProcessDestroys()
        {
            while (true)
            {
                var due = PendingDestroys.FirstOrDefault(p => p.Value <= Time.CurrentTime);
                if (ReferenceEquals(due.Key, null))
                    return;
                PendingDestroys.Remove(due);
                DestroyNow(due.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform is ignored here without a message, unlike Unity, which logs an error
            // that a Transform can't be destroyed apart from its game object.
            if (Object.IsNull(obj) || obj is Transform)
                return;
            var go = obj as GameObject;
            if (go == null)
            {
                DestroyComponent((Component)obj);
                return;
            }
            foreach (var child in go.transform.Children.ToArray())
                DestroyNow(child.gameObject);
            foreach (var component in go.Components.ToArray())
                DestroyComponent(component);
            go.transform.SetParent(null, false);
            go.transform.IsDestroyed = true;
            go.IsDestroyed = true;
            GameObject.All.Remove(go);
        }

        private static void DestroyComponent(Component component)
        {
            if (component.IsDestroyed || component is Transform)
                return;
            var behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                if (behaviour.EnableNotified)
                {
                    behaviour.EnableNotified = false;
                    behaviour.Call("OnDisable");
                }
                if (behaviour.Awoken)
                    behaviour.Call("OnDestroy");
                behaviour.StopAllCoroutines();
                behaviour.CancelInvoke();
            }
            component.IsDestroyed = true;
            component.gameObject.Components.Remove(component);
        }
    }
}
