// Stand-in for Unity's Resources (UnityEngine): prefabs come from layout files <ResourcesPath>/<path>.json, art from blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly HashSet<string> loading = new HashSet<string>();
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".csv", ".bytes" };
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>
        /// Unity reads assets built into the player; here path names files under
        /// Engine.ResourcesPath: a .json layout for prefabs and components,
        /// .txt/.json/.xml/.csv/.bytes for text, and .png/.jpg/.jpeg for textures and sprites.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (typeof(Component).IsAssignableFrom(type)) return (LoadKind(path, "prefab") as GameObject)?.GetComponent(type);
            if (typeof(TextAsset).IsAssignableFrom(type)) return LoadKind(path, "text");
            if (typeof(Sprite).IsAssignableFrom(type)) return LoadKind(path, "sprite");
            if (typeof(Texture).IsAssignableFrom(type)) return LoadKind(path, "texture");
            Object o = LoadKind(path, "prefab") ?? LoadKind(path, "texture") ?? LoadKind(path, "text");
            return type.IsInstanceOfType(o) ? o : null;
        }

        /// <summary>
        /// Loads at once, before returning, where Unity's request completes over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = Load(path) };
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path) };
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { asset = Load(path, type) };
        /// <summary>
        /// Unloads nothing here, and UnloadAsset ignores its argument, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
        public static void UnloadAsset(Object asset) { }

        internal static void ClearCache() => cache.Clear();

        static Object LoadKind(string path, string kind)
        {
            string key = kind + ":" + path;
            if (cache.TryGetValue(key, out Object hit) && Object.Alive(hit)) return hit;
            string full = Path.Combine(Engine.ResourcesPath, path);
            Object result = null;
            switch (kind)
            {
                case "prefab":
                    if (!File.Exists(full + ".json")) break;
                    if (!loading.Add(path)) throw new InvalidDataException("Layout " + path + " refers to itself");
                    try { result = Layout.TryLoad(full + ".json"); } finally { loading.Remove(path); }
                    break;
                case "text":
                    string tf = textExtensions.Select(e => full + e).FirstOrDefault(File.Exists);
                    if (tf != null) result = new TextAsset(File.ReadAllText(tf)) { name = Path.GetFileName(path), bytes = File.ReadAllBytes(tf) };
                    break;
                case "texture":
                    string imf = imageExtensions.Select(e => full + e).FirstOrDefault(File.Exists);
                    // A JPEG keeps this 2×2 size, because the stub's LoadImage reads the size only
                    // from PNG headers; Unity would give the image's real size.
                    if (imf != null) { var tex = new Texture2D(2, 2) { name = Path.GetFileName(path) }; tex.LoadImage(File.ReadAllBytes(imf)); result = tex; }
                    break;
                case "sprite":
                    // The pivot is always the centre and the rect the whole texture; Unity takes
                    // both from the sprite's import settings.
                    if (LoadKind(path, "texture") is Texture2D t) result = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
                    if (result != null) result.name = Path.GetFileName(path);
                    break;
            }
            if (result != null) cache[key] = result;
            return result;
        }
    }

    // Builds a prefab (a GameObject tree not in the scene) from a layout file; see DESIGN.md "Layouts".
    public static class Layout
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const int MaxAutoDepth = 4;

        internal static GameObject TryLoad(string file)
        {
            try { return Load(file); }
            catch (JsonException ex) { throw new InvalidDataException("Layout " + file + ": " + ex.Message, ex); }
        }

        static GameObject Load(string file)
        {
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            JsonElement rootEl = doc.RootElement;
            if (rootEl.ValueKind != JsonValueKind.Object || !(rootEl.TryGetProperty("components", out _) || rootEl.TryGetProperty("children", out _) || rootEl.TryGetProperty("name", out _)))
                return null;
            return Build(rootEl, Path.GetFileNameWithoutExtension(file));
        }

        // Builds a prefab from a layout given as JSON text (the tests and the host may use this directly).
        public static GameObject FromJson(string json, string defaultName = "Layout")
        {
            using JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            return Build(doc.RootElement, defaultName);
        }

        static GameObject Build(JsonElement rootEl, string defaultName)
        {
            var nodes = new List<(GameObject go, JsonElement el)>();
            GameObject root = MakeNode(rootEl, null, defaultName, nodes);
            JsonElement? rootLists = rootEl.TryGetProperty("lists", out JsonElement rl) ? rl : (JsonElement?)null;
            foreach (var (go, el) in nodes)
            {
                if (el.TryGetProperty("values", out JsonElement values))
                    foreach (JsonProperty p in values.EnumerateObject()) SetValue(go, root, p.Name, p.Value);
            }
            foreach (var (go, el) in nodes)
                foreach (string eventName in new[] { "onClick", "onChange", "onSubmit", "onEndEdit" })
                    if (el.TryGetProperty(eventName, out JsonElement clicks))
                        foreach (JsonElement c in clicks.EnumerateArray()) AddClick(go, root, c.GetString(), eventName);
            var lists = new Dictionary<GameObject, JsonElement?>();
            foreach (var (go, el) in nodes) lists[go] = el.TryGetProperty("lists", out JsonElement l) ? l : rootLists;
            AutoFill(root, lists, rootLists);
            return root;
        }

        static GameObject MakeNode(JsonElement el, GameObject parent, string defaultName, List<(GameObject, JsonElement)> nodes)
        {
            string name = el.TryGetProperty("name", out JsonElement n) ? n.GetString() : defaultName;
            var go = new GameObject(name, false);
            if (parent != null) go.transform.SetParentRaw(parent.transform);
            if (el.TryGetProperty("active", out JsonElement a) && a.ValueKind == JsonValueKind.False) go.SetActiveRaw(false);
            if (el.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    Type t = ResolveType(c.GetString());
                    if (t == null) Debug.LogError("Layout " + name + ": no component type named " + c.GetString());
                    else if (go.GetComponent(t) == null || !typeof(Transform).IsAssignableFrom(t)) go.AddComponent(t);
                }
            nodes.Add((go, el));
            if (el.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement c in children.EnumerateArray()) MakeNode(c, go, "GameObject", nodes);
            return go;
        }

        public static Type ResolveType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = Find(name);
            if (t == null) { try { Assembly.Load("Game"); } catch (Exception) { } t = Find(name); }
            if (t != null) types[name] = t;
            return t;
        }

        static Type Find(string name)
        {
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .Where(x => typeof(Component).IsAssignableFrom(x) && (x.Name == name || x.FullName == name)).ToList();
            return all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Namespace == null) ?? all.FirstOrDefault(x => x.Namespace == "UnityEngine") ?? all.FirstOrDefault();
        }

        static void SetValue(GameObject go, GameObject root, string member, JsonElement value)
        {
            // "#path" names an object of this layout by its path from the root ("#" alone: the root).
            if (value.ValueKind == JsonValueKind.String && value.GetString().StartsWith("#"))
            {
                string path = value.GetString().Substring(1);
                GameObject node = path.Length == 0 ? root : root.transform.Find(path)?.gameObject;
                foreach (Component c in go.components)
                {
                    FieldInfo f = c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (f != null) { f.SetValue(c, As(node, f.FieldType)); return; }
                }
            }
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            foreach (Component c in go.components)
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(member, F | BindingFlags.DeclaredOnly);
                    if (f != null) { f.SetValue(c, Convert(value, f.FieldType)); return; }
                    PropertyInfo p = t.GetProperty(member, F | BindingFlags.DeclaredOnly);
                    if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType)); return; }
                }
            }
            Debug.LogWarning("Layout " + go.name + ": no component has a member named " + member);
        }

        static object Convert(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String) return Resources.Load(v.GetString(), t);
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
            float[] nums = v.ValueKind == JsonValueKind.Array && v.EnumerateArray().All(e => e.ValueKind == JsonValueKind.Number) ? v.EnumerateArray().Select(e => (float)e.GetDouble()).ToArray() : null;
            float N(int i, float d) => nums != null && i < nums.Length ? nums[i] : d;
            if (t == typeof(Vector2)) return new Vector2(N(0, 0), N(1, 0));
            if (t == typeof(Vector3)) return new Vector3(N(0, 0), N(1, 0), N(2, 0));
            if (t == typeof(Vector4)) return new Vector4(N(0, 0), N(1, 0), N(2, 0), N(3, 0));
            if (t == typeof(Color)) return new Color(N(0, 1), N(1, 1), N(2, 1), N(3, 1));
            Type e = Serialization.ElementType(t);
            if (e != null && v.ValueKind == JsonValueKind.Array)
            {
                object[] items = v.EnumerateArray().Select(x => Convert(x, e)).ToArray();
                if (t.IsArray) { Array arr = Array.CreateInstance(e, items.Length); for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i); return arr; }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object x in items) list.Add(x);
                return list;
            }
            return JsonSerializer.Deserialize(v.GetRawText(), t);
        }

        // "Comp.Method": a component on this object with a List<T> (or UnityEvent) field named like the
        // event (onClick, onChange, onSubmit, onEndEdit) gets new T(target, "Method").
        static void AddClick(GameObject go, GameObject root, string spec, string eventName)
        {
            int dot = spec.LastIndexOf('.');
            string compName = dot < 0 ? null : spec.Substring(0, dot), method = spec.Substring(dot + 1);
            Component target = FindByTypeName(go, compName) ?? FindByTypeName(root, compName)
                ?? root.Subtree().Select(g => FindByTypeName(g, compName)).FirstOrDefault(c => c != null);
            if (target == null) { Debug.LogError("Layout " + go.name + ": " + eventName + " target " + spec + " not found"); return; }
            foreach (Component c in go.components)
            {
                FieldInfo f = c.GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.Public);
                if (f == null) continue;
                object field = f.GetValue(c);
                Type ft = f.FieldType;
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (field == null) { field = Activator.CreateInstance(ft); f.SetValue(c, field); }
                    ((IList)field).Add(Activator.CreateInstance(ft.GetGenericArguments()[0], target, method));
                    return;
                }
                if (typeof(Events.UnityEventBase).IsAssignableFrom(ft))
                {
                    if (field == null) { field = Activator.CreateInstance(ft); f.SetValue(c, field); }
                    ((Events.UnityEventBase)field).AddPersistent(target as MonoBehaviour, method);
                    return;
                }
            }
            Debug.LogError("Layout " + go.name + ": no component with an " + eventName + " list for " + spec);
        }

        static Component FindByTypeName(GameObject go, string name) =>
            go.components.FirstOrDefault(c => name == null ? c is MonoBehaviour : c.GetType().Name == name || c.GetType().FullName == name);

        // Fills the null serialized references of the game's components with children named like the fields.
        static void AutoFill(GameObject root, Dictionary<GameObject, JsonElement?> lists, JsonElement? rootLists)
        {
            // Unity leaves an unassigned object reference null; here each null GameObject or
            // component field, and each empty list of objects, is filled from a child named like
            // the field (for lists, <field>0, <field>1 ... or the listed paths). A missing child
            // is created with the needed component, but no longer once it would sit MaxAutoDepth
            // levels of created objects deep.
            var queue = new Queue<(GameObject go, int depth)>(root.Subtree().Select(g => (g, 0)));
            while (queue.Count > 0)
            {
                var (go, depth) = queue.Dequeue();
                JsonElement? ls = lists.TryGetValue(go, out JsonElement? x) ? x : rootLists;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Transform || Serialization.IsStandIn(c.GetType())) continue;
                    foreach (FieldInfo f in Serialization.UnityFields(c.GetType()))
                    {
                        Type ft = f.FieldType, et = Serialization.ElementType(ft);
                        object cur = f.GetValue(c);
                        if (et != null)
                        {
                            if (cur != null && ((IList)cur).Count > 0) continue;
                            int count = 0;
                            List<string> paths = null;
                            // "lists": a count of children named <field>0, <field>1 ..., or the paths of the layout's own children.
                            if (typeof(Object).IsAssignableFrom(et) && ls is JsonElement le && le.TryGetProperty(f.Name, out JsonElement cnt))
                            {
                                if (cnt.ValueKind == JsonValueKind.Array) paths = cnt.EnumerateArray().Select(p => p.GetString()).ToList();
                                count = paths != null ? paths.Count : cnt.GetInt32();
                            }
                            var items = new List<object>();
                            for (int i = 0; i < count; i++)
                                items.Add(paths != null ? As(go.transform.Find(paths[i])?.gameObject, et) : Ref(go, root, f.Name + i, et, depth, queue, true));
                            if (ft.IsArray) { Array arr = Array.CreateInstance(et, count); for (int i = 0; i < count; i++) arr.SetValue(items[i], i); f.SetValue(c, arr); }
                            else { var list = (IList)Activator.CreateInstance(ft); foreach (object o in items) list.Add(o); f.SetValue(c, list); }
                        }
                        else if (typeof(Object).IsAssignableFrom(ft))
                        {
                            if (Object.Alive(cur as Object) || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))) continue;
                            object r = Ref(go, root, f.Name, ft, depth, queue, false);
                            if (r != null) f.SetValue(c, r);
                        }
                        else if (ft == typeof(string) && cur == null) f.SetValue(c, "");
                        else if (cur == null && !ft.IsValueType && !Serialization.IsStandIn(ft) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                        else if (cur == null && !ft.IsValueType && ft.IsSubclassOf(typeof(Events.UnityEventBase))) f.SetValue(c, Activator.CreateInstance(ft));
                    }
                }
            }
        }

        static object Ref(GameObject go, GameObject root, string name, Type type, int depth, Queue<(GameObject, int)> queue, bool directOnly)
        {
            GameObject found = FindNamed(go, name, directOnly) ?? (directOnly ? null : FindNamed(root, name, false));
            if (found == null)
            {
                if (depth >= MaxAutoDepth) return null;
                found = new GameObject(name, false);
                found.transform.SetParentRaw(go.transform);
                if (type.IsAbstract && type != typeof(Component)) { }
                else if (typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type)) found.AddComponent(type);
                queue.Enqueue((found, depth + 1));
            }
            return As(found, type);
        }

        static object As(GameObject found, Type type)
        {
            if (found == null) return null;
            if (type == typeof(GameObject)) return found;
            if (type == typeof(Transform)) return found.transform;
            Component comp = found.GetComponent(type);
            if (comp == null && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)) comp = found.AddComponent(type);
            return comp;
        }

        static GameObject FindNamed(GameObject from, string name, bool directOnly)
        {
            IEnumerable<GameObject> pool = directOnly ? from.transform.children.Select(t => t.gameObjectRef) : from.Subtree().Skip(1);
            var list = pool.ToList();
            return list.FirstOrDefault(g => g.name == name) ?? list.FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
