/*
 * Stand-in for the Unity player loop, and the one host API that the start (player/) and the tests
 * use to run it: the frame loop, the message lifecycle (Awake, OnEnable, Start, Update, OnDisable,
 * OnPostRender, found by reflection), coroutines, Instantiate by Unity's serialisation rules,
 * deferred Destroy, and the player's taps, drags, scrolls and keys. Not Unity's code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal bool atEndOfFrame, done;
        internal double resumeAt;
    }

    public static class Engine
    {
        /// <summary>
        /// Each Step advances time by exactly this fixed 1/30 s, whereas in Unity the length of a
        /// frame follows real elapsed time.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> pendingDestroys = new List<GameObject>();
        static readonly Queue<Action> input = new Queue<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool endOfFrame;
        internal static double time;
        static int frame;

        public static bool QuitRequested { get; internal set; }

        public static bool HasInput { get { return input.Count > 0; } }

        /// <summary>Runs one frame in the order of Unity's player loop.</summary>
        public static void Step()
        {
            time += FrameTime;
            frame++;
            keysDown.Clear();
            RunStarts();
            if (input.Count > 0) input.Dequeue()();
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.started && IsLive(mb)) Call(mb, "Update", null);
            }
            ResumeCoroutines(false);
            foreach (Component c in components.ToArray())
            {
                if (c is Animator anim && IsLive(anim)) anim.Tick(FrameTime);
            }
            RunStarts();
            foreach (Component c in components.ToArray())
            {
                if (c is Camera cam && IsLive(cam)) Render(cam);
            }
            endOfFrame = true;
            ResumeCoroutines(true);
            endOfFrame = false;
            FlushDestroys();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime) && !QuitRequested; i++) Step();
        }

        /// <summary>Taps the first active object of that name in the next frame.</summary>
        public static bool Tap(string name)
        {
            GameObject target = Find(name);
            if (target == null)
            {
                Console.WriteLine("No active object named " + name);
                return false;
            }
            input.Enqueue(() =>
            {
                // Only the named object's own IPointerClickHandler components get the click,
                // whereas Unity's event system raycasts to find the target and passes the event up
                // to the nearest parent that handles it.
                foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
                {
                    handler.OnPointerClick(new PointerEventData(EventSystem.current));
                }
            });
            return true;
        }

        public static void Key(KeyCode key) { input.Enqueue(() => keysDown.Add(key)); }

        /// <summary>Touches target at from and drags it to to, one OnDrag a frame (screen pixels).</summary>
        public static void Drag(GameObject target, Vector2 from, Vector2 to, int frames)
        {
            input.Enqueue(() =>
            {
                PointerEventData data = new PointerEventData(EventSystem.current) { position = from };
                // OnBeginDrag is sent at once at the press point, whereas Unity's event system
                // waits until the pointer moves past its drag threshold. Here no OnPointerUp or
                // OnEndDrag follows the last OnDrag.
                foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                foreach (IBeginDragHandler h in target.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
            });
            for (int i = 1; i <= frames; i++)
            {
                Vector2 at = Vector2.Lerp(from, to, (float)i / frames);
                input.Enqueue(() =>
                {
                    PointerEventData data = new PointerEventData(EventSystem.current) { position = at };
                    foreach (IDragHandler h in target.GetComponents<IDragHandler>()) h.OnDrag(data);
                });
            }
        }

        /// <summary>Drags a scroll view to a scrollbar value and lets it go at rest.</summary>
        public static void Scroll(ScrollRect scroll, float value)
        {
            input.Enqueue(() =>
            {
                PointerEventData data = new PointerEventData(EventSystem.current);
                foreach (IBeginDragHandler h in scroll.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
                scroll.verticalScrollbar.value = value;
                foreach (IEndDragHandler h in scroll.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
                scroll.velocity = Vector2.zero;
                scroll.onValueChanged.Invoke(new Vector2(0, value));
            });
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Hierarchy())
            {
                if (go.name == name) return go;
            }
            return null;
        }

        /// <summary>Every active object, roots in order, each followed by its children depth-first.</summary>
        public static IEnumerable<GameObject> Hierarchy()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root, found);
            return found;
        }

        static void Walk(GameObject go, List<GameObject> found)
        {
            if (!go.active) return;
            found.Add(go);
            foreach (Transform child in go.transform) Walk(child.gameObject, found);
        }

        /// <summary>Destroys every object, so that static events lose their listeners, and resets the loop.</summary>
        public static void Clear()
        {
            foreach (GameObject root in roots.ToArray()) Destroy(root);
            FlushDestroys();
            coroutines.Clear();
            pendingStarts.Clear();
            input.Clear();
            keysDown.Clear();
            RenderTexture.active = null;
            QuitRequested = false;
        }

        internal static bool IsLive(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        static void RunStarts()
        {
            for (int i = 0; i < pendingStarts.Count; i++)
            {
                MonoBehaviour mb = pendingStarts[i];
                if (mb.destroyed) pendingStarts.RemoveAt(i--);
                else if (IsLive(mb))
                {
                    pendingStarts.RemoveAt(i--);
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        internal static void Enable(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
                if (!mb.enabled || !mb.gameObject.activeInHierarchy) return;
                Call(mb, "OnEnable", null);
                if (!mb.startQueued)
                {
                    mb.startQueued = true;
                    pendingStarts.Add(mb);
                }
            }
            else if (c is Animator anim) anim.Play();
        }

        static void Disable(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
                StopCoroutines(mb, null);
            }
            else if (c is Animator anim) anim.Stop();
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy != nowActive) return;
                if (nowActive) Enable(c);
                else Disable(c);
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.active) ActivationChanged(child.gameObject, nowActive);
            }
        }

        /// <summary>Calls a message method by name, public or not; false when the object has none.</summary>
        internal static bool Call(object target, string name, object value)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1) method = m;
                    }
                }
                methods[(type, name)] = method;
            }
            if (method == null) return false;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner && (routine == null || co.routine == routine)) co.done = true;
            }
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogError(e);
                return;
            }
            co.frame = frame;
            co.atEndOfFrame = endOfFrame;
            if (co.routine.Current is WaitForSeconds wait) co.resumeAt = time + wait.seconds;
        }

        static void ResumeCoroutines(bool atEnd)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                object current = co.routine.Current;
                bool ready;
                if (current is WaitForEndOfFrame) ready = atEnd && !(co.frame == frame && co.atEndOfFrame);
                else if (current is WaitForSeconds) ready = !atEnd && co.frame < frame && time >= co.resumeAt - 1e-6;
                else ready = !atEnd && co.frame < frame;
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        static void Render(Camera cam)
        {
            cam.Draw();
            RenderTexture.active = cam.targetTexture;
            foreach (Component c in cam.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.started && IsLive(mb)) Call(mb, "OnPostRender", null);
            }
            RenderTexture.active = null;
        }

        internal static void Destroy(GameObject go)
        {
            if (go != null && !pendingDestroys.Contains(go)) pendingDestroys.Add(go);
        }

        static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                GameObject go = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                if (go.destroyed) continue;
                bool wasActive = go.activeInHierarchy;
                go.active = false;
                if (wasActive) ActivationChanged(go, false);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            components.RemoveAll(c => c.destroyed);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Copies an object and its children. Each component is a new instance; public and
        /// [SerializeField] fields of serialisable types are copied, references into the original
        /// pointing to their counterparts in the copy.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            }
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(original.active);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool rect = source.transform is RectTransform;
            GameObject go = new GameObject(source.name, rect ? new[] { typeof(RectTransform) } : new Type[0]);
            go.active = false;
            if (parent != null) go.transform.SetParent(parent, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (rect)
            {
                ((RectTransform)go.transform).anchoredPosition = ((RectTransform)source.transform).anchoredPosition;
                ((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
            if (parent != null) go.active = source.active;
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(System.NonSerializedAttribute), false);
                    if (serialized && !f.IsInitOnly && Serializable(f.FieldType))
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // This is narrower than Unity's serialisation, which also copies fields of
            // [Serializable] classes and structs and of types such as Vector4 or Bounds. Fields of
            // those types keep the new component's defaults in the copy.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3)
                || t == typeof(Color) || t == typeof(Color32) || t == typeof(Quaternion) || t == typeof(Rect)
                || typeof(Object).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object inCopy) ? inCopy : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
