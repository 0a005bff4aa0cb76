// Stand-in for the Unity engine (not Unity's code): the player loop and the host's calls that Unity
// has no name for — run a frame, click, hover, hold a key, end an input field's edit, register a
// prefab, clear the scene, list what is on screen, and build objects with their fields filled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        static GameObject s_hover;

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>One frame: Start for components not yet started, Update for every enabled one on
        /// an active object, then the tweens.</summary>
        public static void Frame(float deltaTime = 1f / 30)
        {
            Time.deltaTime = deltaTime;
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in s_roots.ToArray()) Collect(root, behaviours);
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.m_started && Running(b))
                {
                    b.m_started = true;
                    Call(b, "Start");
                }
            }
            // Only Start and Update are called here. Unity's loop also calls FixedUpdate and
            // LateUpdate on each running behaviour, and behaviours in this stub never get those.
            foreach (MonoBehaviour b in behaviours)
            {
                if (Running(b)) Call(b, "Update");
            }
            DOTween.Step(deltaTime);
            s_keys.Clear();
        }

        static void Collect(GameObject go, List<MonoBehaviour> into)
        {
            if (!go.m_active) return;
            into.AddRange(go.m_components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.m_children.ToArray()) Collect(child.gameObject, into);
        }

        static bool Running(MonoBehaviour b) => b.enabled && !b.m_destroyed && IsLive(b.gameObject);

        static bool IsLive(GameObject go)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return false;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            return s_roots.Contains(root.gameObject);
        }

        /// <summary>Calls a Unity message (private ones too); an exception is logged and the frame goes on.</summary>
        static void Call(Component target, string message)
        {
            MethodInfo m = Method(target, message);
            if (m == null) return;
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        static readonly Dictionary<(System.Type, string), MethodInfo> s_methods = new Dictionary<(System.Type, string), MethodInfo>();

        static MethodInfo Method(Component target, string message)
        {
            if (s_methods.TryGetValue((target.GetType(), message), out MethodInfo found)) return found;
            for (System.Type t = target.GetType(); t != typeof(Component) && found == null; t = t.BaseType)
                found = t.GetMethod(message, Members, null, System.Type.EmptyTypes, null);
            return s_methods[(target.GetType(), message)] = found;
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!IsLive(go)) return;
            foreach (MonoBehaviour b in go.m_components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.m_awoken) continue;
                b.m_awoken = true;
                Call(b, "Awake");
            }
            foreach (Transform child in go.transform.m_children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void Destroyed(Component c)
        {
            if (c is MonoBehaviour b && b.m_awoken) Call(b, "OnDestroy");
            c.m_destroyed = true;
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.m_destroyed) return;
            foreach (Transform child in go.transform.m_children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.m_components) Destroyed(c);
            go.m_destroyed = true;
            if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
            s_roots.Remove(go);
            if (s_hover == go) s_hover = null;
        }

        /// <summary>Instantiate: copies the hierarchy with its components and serialized fields;
        /// references inside the copy point at the copy.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            if (parent != null)
            {
                copy.transform.m_parent = parent;
                parent.m_children.Add(copy.transform);
            }
            else s_roots.Add(copy);
            AwakeTree(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name as it is. Unity's Instantiate adds "(Clone)" to the
            // name of the copied root.
            var copy = new GameObject(source.name, false) { m_active = source.m_active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.m_children)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                childCopy.m_parent = copy.transform;
                copy.transform.m_children.Add(childCopy);
            }
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(System.Type type)
        {
            for (System.Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case string _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Remap(item, map));
                    return copy;
                case object serializable when serializable.GetType().IsDefined(typeof(SerializableAttribute), false) && !serializable.GetType().IsValueType:
                    object fresh = Activator.CreateInstance(serializable.GetType(), true);
                    CopyFields(serializable, fresh, map);
                    return fresh;
                // A null field of a class type marked Serializable reaches this default case and
                // stays null in the copy. Unity's Instantiate instead gives such a field a new
                // default instance.
                default:
                    return value;
            }
        }

        /// <summary>Builds a live object with a T and fills its still-empty fields, then wakes it.
        /// setup runs before the fill, on the still inactive object.</summary>
        public static T Build<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component
        {
            var go = new GameObject(name) { m_active = false };
            if (parent != null) go.transform.SetParent(parent);
            T component = go.AddComponent<T>();
            setup?.Invoke(component);
            Fill(component);
            go.SetActive(true);
            return component;
        }

        /// <summary>Builds a template for Resources.Load or a prefab field: it never gets Awake, Start
        /// or Update itself.</summary>
        public static T Prefab<T>(string name, Action<T> setup = null) where T : Component
        {
            var go = new GameObject(name, false) { m_prefab = true };
            T component = go.AddComponent<T>();
            setup?.Invoke(component);
            Fill(component);
            return component;
        }

        /// <summary>Fills each empty serialized field of a component or GameObject type with a child
        /// named after the field (recursively), and each Sprite field with a placeholder.</summary>
        public static void Fill(Component component)
        {
            foreach (FieldInfo f in SerializedFields(component.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector)) || f.GetValue(component) is Object existing && existing != null) continue;
                if (f.FieldType == typeof(Sprite))
                {
                    f.SetValue(component, new Sprite(f.Name));
                    continue;
                }
                if (f.FieldType != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract)) continue;
                var child = new GameObject(f.Name, false);
                child.transform.m_parent = component.transform;
                component.transform.m_children.Add(child.transform);
                if (f.FieldType == typeof(GameObject)) f.SetValue(component, child);
                else if (f.FieldType == typeof(Transform)) f.SetValue(component, child.transform);
                else
                {
                    Component added = child.AddComponent(f.FieldType);
                    f.SetValue(component, added);
                    if (added is MonoBehaviour) Fill(added);
                }
            }
        }

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.m_prefab = true;
            s_roots.Remove(prefab);
            s_prefabs[path] = prefab;
        }

        /// <summary>Destroys the scene and forgets prefabs, tweens, keys and the hover.</summary>
        public static void Clear()
        {
            foreach (GameObject root in s_roots.ToArray()) DestroyTree(root);
            s_prefabs.Clear();
            DOTween.s_active.Clear();
            s_keys.Clear();
            s_hover = null;
        }

        /// <summary>The active object at a path such as "Robots/R8/btn_kill"; the newest root of a name wins.</summary>
        public static GameObject Find(string path)
        {
            int slash = path.IndexOf('/');
            string rootName = slash < 0 ? path : path.Substring(0, slash);
            GameObject root = s_roots.LastOrDefault(r => r.name == rootName && r.m_active);
            GameObject found = root == null || slash < 0 ? root : root.transform.Find(path.Substring(slash + 1))?.gameObject;
            if (found == null || !found.activeInHierarchy) throw new ArgumentException("no active object at " + path);
            return found;
        }

        public static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        /// <summary>The pointer moves over the object: OnMouseExit to the last one, OnMouseEnter to it.</summary>
        public static void Hover(string path) => Hover(Find(path));

        static void Hover(GameObject go)
        {
            if (s_hover == go) return;
            if (s_hover != null) Send(s_hover, "OnMouseExit");
            s_hover = go;
            if (go != null) Send(go, "OnMouseEnter");
        }

        /// <summary>A click: the pointer over it, then OnMouseDown, OnMouseUp, OnMouseUpAsButton.</summary>
        public static void Click(string path)
        {
            // The mouse messages go to the object whether or not it has a Collider. Unity sends
            // OnMouseDown, OnMouseUp and OnMouseUpAsButton only to objects with a Collider. Unity
            // sends OnMouseUpAsButton only when the release is over the same collider that was
            // pressed.
            GameObject go = Find(path);
            Hover(go);
            Send(go, "OnMouseDown");
            Send(go, "OnMouseUp");
            Send(go, "OnMouseUpAsButton");
        }

        static void Send(GameObject go, string message)
        {
            foreach (MonoBehaviour b in go.m_components.OfType<MonoBehaviour>().ToArray()) Call(b, message);
        }

        /// <summary>Holds a key down for the next frame.</summary>
        public static void Key(KeyCode key) => s_keys.Add(key);

        /// <summary>Types text into an input field and ends the edit.</summary>
        public static void Type(string path, string text)
        {
            TMP_InputField field = Find(path).GetComponent<TMP_InputField>() ?? throw new ArgumentException("no input field at " + path);
            field.text = text;
            field.onEndEdit.Invoke(text);
        }

        /// <summary>What is on screen, one line each: texts, sprites, images, graph series, cameras
        /// and buttons of every active object whose path starts with the prefix. A text or sprite
        /// not in white shows its colour, a sprite not at scale 1 its scale.</summary>
        public static List<string> Screen(string prefix = "")
        {
            var lines = new List<string>();
            foreach (GameObject root in s_roots.ToArray()) List(root, prefix, lines);
            return lines;
        }

        static void List(GameObject go, string prefix, List<string> lines)
        {
            if (!go.m_active) return;
            string path = PathOf(go);
            if (path.StartsWith(prefix))
            {
                foreach (Component c in go.m_components)
                {
                    if (c is Behaviour be && !be.enabled) continue;
                    if (c is TextMeshPro text) lines.Add($"{path}: {text.text}" + Tint(text.color));
                    else if (c is SpriteRenderer sr && sr.sprite != null)
                        lines.Add($"{path} [{sr.sprite.name}]" + Tint(sr.color) + (sr.transform.localScale.x == 1 ? "" : $" x{sr.transform.localScale.x:0.##}"));
                    else if (c is Image img && img.sprite != null) lines.Add($"{path} [{img.sprite.name} {img.fillAmount:0.##}]");
                    else if (c is TMP_InputField input) lines.Add($"{path} [input: {input.text}]");
                    else if (c is Camera cam) lines.Add($"{path} [camera on display {cam.targetDisplay}]");
                    else if (c is WMG_Axis_Graph graph)
                        for (int i = 0; i < graph.lineSeries.Count; i++)
                            lines.Add($"{path} [series {i}: {string.Join(" ", graph.lineSeries[i].pointValues)}]");
                    else if (c is MonoBehaviour b && Method(b, "OnMouseUpAsButton") != null) lines.Add($"{path} [button]");
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray()) List(child.gameObject, prefix, lines);
        }

        static string Tint(Color color) => color.Equals(Color.white) ? "" : $" <{color}>";
    }
}
