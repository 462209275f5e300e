// Stand-in for the Unity engine's player loop, scene loading, Instantiate and physics contacts
// (own code). Not Unity API: the start program (example/) and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal enum Phase { FixedUpdate, Update, EndOfFrame }

        sealed class Contact
        {
            public GameObject A;
            public GameObject B;
            public bool Begun;
        }

        sealed class Scheduled
        {
            public MonoBehaviour Owner;
            public string Method;
            public Object Target;
            public float Time;
        }

        static readonly List<GameObject> _all = new List<GameObject>();
        static readonly List<GameObject> _created = new List<GameObject>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Scheduled> _invokes = new List<Scheduled>();
        static readonly List<Scheduled> _destroys = new List<Scheduled>();
        static readonly List<Contact> _contacts = new List<Contact>();
        static readonly List<Contact> _ending = new List<Contact>();
        static readonly Dictionary<int, (string Name, Action Build)> _scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        static int _deferDepth;
        static int _frame;
        static Phase _phase = Phase.Update;
        static int? _sceneToLoad;

        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _keysPressed = new HashSet<KeyCode>();

        internal static Scene ActiveScene;

        public static bool QuitRequested { get; set; }

        /// <summary>
        /// Every live scene object, roots and children, inactive and kept ones too, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return _all.Where(go => go.InScene).ToList(); }
        }

        #region Driver

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            _scenes[buildIndex] = (name, build);
        }

        public static void PressKey(KeyCode key)
        {
            _keysPressed.Add(key);
        }

        /// <summary>
        /// Unlike Unity, contacts are not worked out from collider shapes: only pairs reported
        /// through BeginContact and EndContact produce messages, and neither object needs a
        /// Rigidbody for them.
        /// </summary>
        public static void BeginContact(GameObject a, GameObject b)
        {
            if (_contacts.Any(c => Same(c, a, b))) return;
            _contacts.Add(new Contact { A = a, B = b });
        }

        public static void EndContact(GameObject a, GameObject b)
        {
            _ending.AddRange(_contacts.Where(c => Same(c, a, b)));
            _contacts.RemoveAll(c => Same(c, a, b));
        }

        static bool Same(Contact c, GameObject a, GameObject b)
        {
            return (c.A == a && c.B == b) || (c.A == b && c.B == a);
        }

        /// <summary>
        /// A new GameObject that is an asset (prefab or Resources entry): in no scene, never woken.
        /// </summary>
        public static GameObject Asset(string name)
        {
            return new GameObject(name) { _isAsset = true };
        }

        /// <summary>
        /// Runs make with waking deferred, then wakes the scene objects it made, in creation order.
        /// </summary>
        public static void Build(Action make)
        {
            _deferDepth++;
            try
            {
                make();
            }
            finally
            {
                _deferDepth--;
            }
            if (_deferDepth > 0) return;
            var made = _created.ToList();
            _created.Clear();
            foreach (var go in made) Wake(go);
        }

        public static void Run(float seconds)
        {
            var frames = Math.Max(1, (int)Math.Round(seconds / Time.fixedDeltaTime));
            for (var i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>
        /// Unlike Unity, whose player loop may run zero or several FixedUpdate passes in a frame
        /// depending on elapsed time, every Step runs exactly one fixed pass (none while timeScale
        /// is 0) and one Update pass, so deltaTime always equals fixedDeltaTime times timeScale.
        /// </summary>
        public static void Step()
        {
            _frame++;
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            // realtimeSinceStartup advances by fixedDeltaTime on each Step in this stub, not by
            // wall-clock time as in Unity.
            Time.realtimeSinceStartup += Time.fixedDeltaTime;
            KeysDown.Clear();
            KeysDown.UnionWith(_keysPressed);
            _keysPressed.Clear();
            InControl.InputManager.Tick();

            RunStarts();
            if (Time.timeScale > 0f)
            {
                _phase = Phase.FixedUpdate;
                SendToAll("FixedUpdate");
                Physics();
                RunCoroutines(Phase.FixedUpdate);
            }
            RunStarts();
            _phase = Phase.Update;
            SendToAll("Update");
            RunCoroutines(Phase.Update);
            foreach (var invoke in _invokes.Where(i => Time.time >= i.Time - 1e-4f).ToList())
            {
                _invokes.Remove(invoke);
                if (invoke.Owner) Send(invoke.Owner, invoke.Method);
            }
            SendToAll("LateUpdate");
            _phase = Phase.EndOfFrame;
            RunCoroutines(Phase.EndOfFrame);
            _phase = Phase.Update;

            // Unity destroys objects after the current Update loop but before rendering, which is
            // before WaitForEndOfFrame coroutines resume; this stub destroys them only after those
            // coroutines have run.
            foreach (var destroy in _destroys.Where(d => Time.time >= d.Time - 1e-4f).ToList())
            {
                _destroys.Remove(destroy);
                DestroyNow(destroy.Target);
            }
            if (_sceneToLoad.HasValue) LoadNow(_sceneToLoad.Value);
        }

        #endregion

        #region Objects

        internal static void Created(GameObject go)
        {
            _all.Add(go);
            if (_deferDepth > 0) _created.Add(go);
        }

        internal static void ComponentAdded(Component component)
        {
            if (_deferDepth == 0) Wake(component.gameObject);
        }

        /// <summary>
        /// Awake and OnEnable for the object's components, once it is an active scene object.
        /// </summary>
        static void Wake(GameObject go)
        {
            if (_deferDepth > 0 || !go.InScene || !go.activeInHierarchy) return;
            foreach (var behaviour in go._components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour._awoken || !go.activeInHierarchy || behaviour._destroyed) continue;
                behaviour._awoken = true;
                Send(behaviour, "Awake");
                if (behaviour.enabled && go.activeInHierarchy) Send(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// Applies a change of active state or parent and sends OnEnable, OnDisable or Awake to the
        /// objects whose activeInHierarchy changed.
        /// </summary>
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            var subtree = root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            var before = subtree.Select(go => go.activeInHierarchy).ToList();
            change();
            for (var i = 0; i < subtree.Count; i++)
            {
                var go = subtree[i];
                if (before[i] == go.activeInHierarchy) continue;
                if (go.activeInHierarchy)
                {
                    foreach (var behaviour in go._components.OfType<MonoBehaviour>().ToList())
                    {
                        if (behaviour._awoken && behaviour.enabled) Send(behaviour, "OnEnable");
                    }
                    Wake(go);
                }
                else
                {
                    foreach (var behaviour in go._components.OfType<MonoBehaviour>().ToList())
                    {
                        if (behaviour._awoken && behaviour.enabled) Send(behaviour, "OnDisable");
                        StopCoroutines(behaviour);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour mono && mono._awoken && mono.gameObject.activeInHierarchy)
            {
                Send(mono, mono.enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj) _destroys.Add(new Scheduled { Target = obj, Time = Time.time + delay });
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component component)
            {
                RemoveComponent(component);
                component.gameObject._components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            foreach (var child in go.transform._children.ToList()) DestroyNow(child.gameObject);
            foreach (var c in go._components.ToList()) RemoveComponent(c);
            go.transform.parent?._children.Remove(go.transform);
            go._destroyed = true;
            _all.Remove(go);
        }

        static void RemoveComponent(Component component)
        {
            if (component is MonoBehaviour behaviour && behaviour._awoken)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnDisable");
                Send(behaviour, "OnDestroy");
            }
            if (component is MonoBehaviour mono) StopCoroutines(mono);
            component._destroyed = true;
        }

        #endregion

        #region Messages

        static MethodInfo FindMessage(Type type, string name)
        {
            if (_messages.TryGetValue((type, name), out var method)) return method;
            for (var t = type; t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            return _messages[(type, name)] = method;
        }

        /// <summary>
        /// Calls a message by name, private methods included; an exception is logged, as Unity does.
        /// </summary>
        internal static object Send(MonoBehaviour behaviour, string name, params object[] args)
        {
            var method = FindMessage(behaviour.GetType(), name);
            if (method == null) return null;
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // Unity reports such exceptions through its own log; this stub writes them to
                // standard output and the caller carries on.
                Console.WriteLine("Exception: " + e.InnerException);
                return null;
            }
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return _all.Where(go => go.InScene && go.activeInHierarchy).ToList()
                .SelectMany(go => go._components.OfType<MonoBehaviour>().ToList());
        }

        static void SendToAll(string message)
        {
            foreach (var behaviour in LiveBehaviours())
            {
                if (behaviour._started && behaviour.enabled && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }

        static void RunStarts()
        {
            foreach (var behaviour in LiveBehaviours())
            {
                if (behaviour._awoken && !behaviour._started && behaviour.enabled && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour._started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine) StartCoroutine(behaviour, routine);
                }
            }
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { Owner = owner };
            coroutine.Stack.Push(routine);
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var coroutine in _coroutines.Where(c => c.Owner == (object)owner).ToList())
            {
                coroutine.Done = true;
                _coroutines.Remove(coroutine);
            }
        }

        static void Advance(Coroutine coroutine)
        {
            while (true)
            {
                bool moved;
                try
                {
                    moved = coroutine.Stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Exception: " + e);
                    moved = false;
                    coroutine.Stack.Clear();
                }
                if (!moved)
                {
                    if (coroutine.Stack.Count > 0) coroutine.Stack.Pop();
                    if (coroutine.Stack.Count > 0) continue;
                    coroutine.Done = true;
                    _coroutines.Remove(coroutine);
                    return;
                }
                var current = coroutine.Stack.Peek().Current;
                if (current is IEnumerator nested)
                {
                    coroutine.Stack.Push(nested);
                    continue;
                }
                coroutine.Waiting = current;
                coroutine.Frame = _frame;
                coroutine.Phase = _phase;
                if (current is WaitForSeconds wait) coroutine.ResumeAt = Time.time + wait.Seconds;
                return;
            }
        }

        static bool Ready(Coroutine coroutine, Phase phase)
        {
            var newFrame = coroutine.Frame < _frame;
            switch (coroutine.Waiting)
            {
                case WaitForFixedUpdate _:
                    return phase == Phase.FixedUpdate && (newFrame || coroutine.Phase != Phase.FixedUpdate);
                case WaitForEndOfFrame _:
                    return phase == Phase.EndOfFrame && (newFrame || coroutine.Phase != Phase.EndOfFrame);
                case WaitForSeconds _:
                    return phase == Phase.Update && newFrame && Time.time >= coroutine.ResumeAt - 1e-4f;
                case WaitUntil until:
                    return phase == Phase.Update && newFrame && until.Predicate();
                case Coroutine inner:
                    return inner.Done;
                default:
                    return phase == Phase.Update && newFrame;
            }
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (var coroutine in _coroutines.ToList())
            {
                if (coroutine.Done) continue;
                if (!coroutine.Owner || !coroutine.Owner.gameObject.activeInHierarchy)
                {
                    _coroutines.Remove(coroutine);
                    continue;
                }
                if (Ready(coroutine, phase)) Advance(coroutine);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            _invokes.Add(new Scheduled { Owner = owner, Method = method, Time = Time.time + delay });
        }

        #endregion

        #region Physics

        static bool Touchable(GameObject go)
        {
            var body = go ? go.GetComponent<Rigidbody>() : null;
            return go && go.activeInHierarchy && (body == null || body.detectCollisions);
        }

        /// <summary>
        /// Enter messages for new contacts, Stay for ongoing trigger contacts, Exit for parted ones.
        /// </summary>
        static void Physics()
        {
            foreach (var contact in _ending.ToList()) Notify(contact, "Exit");
            _ending.Clear();
            _contacts.RemoveAll(c => !c.A || !c.B);
            foreach (var contact in _contacts.ToList())
            {
                if (!contact.Begun)
                {
                    contact.Begun = true;
                    Notify(contact, "Enter");
                }
                else if (IsTrigger(contact))
                {
                    Notify(contact, "Stay");
                }
            }
        }

        static bool IsTrigger(Contact contact)
        {
            var a = contact.A.GetComponent<Collider>();
            var b = contact.B.GetComponent<Collider>();
            return (a != null && a.isTrigger) || (b != null && b.isTrigger);
        }

        static void Notify(Contact contact, string stage)
        {
            if (!Touchable(contact.A) || !Touchable(contact.B)) return;
            var trigger = IsTrigger(contact);
            // Unity sends OnCollisionStay on every physics step while solid colliders touch; this
            // stub sends Stay messages only for trigger pairs.
            if (!trigger && stage == "Stay") return;
            SendContact(contact.A, contact.B, trigger, stage);
            if (Touchable(contact.A) && Touchable(contact.B)) SendContact(contact.B, contact.A, trigger, stage);
        }

        static void SendContact(GameObject self, GameObject other, bool trigger, string stage)
        {
            var otherCollider = other.GetComponent<Collider>();
            object argument = otherCollider;
            if (!trigger)
            {
                // The contact point is the midpoint of the two transform positions, and the normal
                // points from other towards self, unlike Unity, which takes contacts from the
                // collider surfaces.
                var point = (self.transform.position + other.transform.position) * 0.5f;
                var normal = (self.transform.position - other.transform.position).normalized;
                argument = new Collision
                {
                    gameObject = other,
                    collider = otherCollider,
                    contacts = new[] { new ContactPoint { point = point, normal = normal, otherCollider = otherCollider } }
                };
            }
            var message = (trigger ? "OnTrigger" : "OnCollision") + stage;
            foreach (var behaviour in self._components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour._awoken && !behaviour._destroyed) Send(behaviour, message, argument);
            }
        }

        #endregion

        #region Scenes

        internal static void RequestLoad(int buildIndex)
        {
            _sceneToLoad = buildIndex;
        }

        internal static void RequestLoad(string name)
        {
            RequestLoad(_scenes.First(s => s.Value.Name == name).Key);
        }

        static void LoadNow(int buildIndex)
        {
            _sceneToLoad = null;
            foreach (var go in Objects.Where(go => go.transform.parent == null && !go._dontDestroy)) DestroyNow(go);
            _contacts.Clear();
            _ending.Clear();
            if (ActiveScene.name != null) SceneManager.Unloaded(ActiveScene);
            ActiveScene = new Scene(buildIndex, _scenes[buildIndex].Name);
            Time.timeSinceLevelLoad = 0f;
            Build(_scenes[buildIndex].Build);
            foreach (var behaviour in LiveBehaviours().Where(b => b._awoken && b.enabled))
            {
                Send(behaviour, "OnLevelWasLoaded", buildIndex);
            }
        }

        #endregion

        #region Instantiate

        /// <summary>
        /// Copies the whole hierarchy with fresh components; serialized fields are copied, references
        /// into the original's hierarchy pointing at the copy's counterparts.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = null;
            Build(() =>
            {
                root = CopyObjects(source, null, map);
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                }
                root.name = source.name + "(Clone)";
                // Unity's Instantiate keeps the original's active state, so an inactive prefab
                // gives an inactive copy; this stub always makes the copied root active.
                root._activeSelf = true;
                root.transform.position = position ?? source.transform.position;
                root.transform.rotation = rotation ?? source.transform.rotation;
            });
            return map[original];
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, _activeSelf = source._activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (var component in source._components.Where(c => !(c is Transform)))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (var child in source.transform._children.ToList()) CopyObjects(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour behaviour) ((Behaviour)to)._enabled = behaviour._enabled;
            // Unlike Unity, which copies only serialized fields, components whose types are
            // defined in this stub's own assembly get every writable field copied.
            var standIn = from.GetType().Assembly == typeof(Engine).Assembly;
            for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || (!standIn && !IsSerialized(field))) continue;
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
            }
        }

        static bool IsSerialized(FieldInfo field)
        {
            return (field.IsPublic && !field.IsDefined(typeof(NonSerializedAttribute), false)) || field.IsDefined(typeof(SerializeField), true);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out var mapped) ? mapped : obj;
                case Array array:
                    var arrayCopy = (Array)array.Clone();
                    for (var i = 0; i < arrayCopy.Length; i++) arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) listCopy.Add(CopyValue(item, map));
                    return listCopy;
            }
            var type = value.GetType();
            if (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                var copy = Activator.CreateInstance(type, true);
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(value), map));
                }
                return copy;
            }
            return value;
        }

        #endregion
    }
}
