// Stand-in for the Unity engine: builds prefab templates from the project's prefab text format.
// One GameObject a line, two spaces of indent a level:  name: Component, Component | key=value key=value
// Keys: pos=x,y,z  rot=x,y,z (euler)  scale=x,y,z  active=0  tag=...  layer=n  text=... ; any other key (or Type.member)
// sets the same-named field or property of the line's components (assets by Resources path, e.g.
// sharedMaterials=Materials/red,Materials/blue). Values may be quoted; "\n" is a line break.
// Lines starting with '#' are comments. The template is an asset: no messages run until Instantiate makes a live copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal static class PrefabParser
    {
        static readonly Regex s_Prop = new Regex(
            @"(?<key>[A-Za-z_][\w.]*)=(?:""(?<q>(?:[^""\\]|\\.)*)""|(?<v>.*?))(?=\s+[A-Za-z_][\w.]*=|\s*$)",
            RegexOptions.Compiled);
        static Dictionary<string, List<Type>> s_Types;
        static readonly Dictionary<string, Material> s_NamedMaterials = new Dictionary<string, Material>();

        public static GameObject Parse(string text, string assetName, string file)
        {
            bool prev = GameObject.s_BuildingAsset;
            GameObject.s_BuildingAsset = true;
            try
            {
                GameObject root = null;
                var stack = new List<Transform>();
                var lines = text.Replace("\r", string.Empty).Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i];
                    string trimmed = line.Trim();
                    if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
                    int indent = line.Length - line.TrimStart(' ').Length;
                    int level = indent / 2;
                    string where = file + ":" + (i + 1);
                    if (indent % 2 != 0 || level > stack.Count || (level == 0 && root != null))
                    {
                        throw new InvalidDataException(where + ": bad indent (two spaces a level, one root)");
                    }
                    var go = BuildLine(trimmed, where);
                    if (level == 0)
                    {
                        root = go;
                        go.name = assetName;
                    }
                    else
                    {
                        go.transform.SetParentSilently(stack[level - 1], false);
                    }
                    stack.RemoveRange(level, stack.Count - level);
                    stack.Add(go.transform);
                }
                if (root == null) throw new InvalidDataException(file + ": empty prefab");
                return root;
            }
            finally
            {
                GameObject.s_BuildingAsset = prev;
            }
        }

        static GameObject BuildLine(string line, string where)
        {
            string head = line, props = string.Empty;
            int bar = line.IndexOf('|');
            if (bar >= 0)
            {
                head = line.Substring(0, bar);
                props = line.Substring(bar + 1).Trim();
            }
            string name = head, comps = string.Empty;
            int colon = head.IndexOf(':');
            if (colon >= 0)
            {
                name = head.Substring(0, colon);
                comps = head.Substring(colon + 1);
            }
            var go = new GameObject(name.Trim());
            foreach (var typeName in comps.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0))
            {
                Type type = FindComponentType(typeName);
                if (type == null) Debug.LogError(where + ": no component type '" + typeName + "'");
                else if (type != typeof(Transform)) go.AddComponent(type);
            }
            foreach (Match m in s_Prop.Matches(props))
            {
                string value = m.Groups["q"].Success ? Regex.Unescape(m.Groups["q"].Value) : m.Groups["v"].Value.Trim().Replace("\\n", "\n");
                try
                {
                    Apply(go, m.Groups["key"].Value, value, where);
                }
                catch (Exception e)
                {
                    Debug.LogError(where + ": " + m.Groups["key"].Value + "=" + value + ": " + (e.InnerException ?? e).Message);
                }
            }
            return go;
        }

        static void Apply(GameObject go, string key, string value, string where)
        {
            Transform t = go.transform;
            switch (key)
            {
                case "pos": t.m_LocalPosition = (Vector3)Convert(value, typeof(Vector3)); return;
                case "rot": t.m_LocalRotation = Quaternion.Euler((Vector3)Convert(value, typeof(Vector3))); return;
                case "scale": t.m_LocalScale = (Vector3)Convert(value, typeof(Vector3)); return;
                case "active": go.m_ActiveSelf = value != "0" && !value.Equals("false", StringComparison.OrdinalIgnoreCase); return;
                case "tag": go.tag = value; return;
                case "layer": go.layer = int.Parse(value, CultureInfo.InvariantCulture); return;
            }
            string typeName = null, member = key;
            int dot = key.LastIndexOf('.');
            if (dot > 0)
            {
                typeName = key.Substring(0, dot);
                member = key.Substring(dot + 1);
            }
            foreach (var c in go.m_Components)
            {
                if (c is Transform || (typeName != null && c.GetType().Name != typeName)) continue;
                if (SetMember(c, member, value)) return;
            }
            Debug.LogError(where + ": no component of '" + go.name + "' has a member '" + key + "'");
        }

        static bool SetMember(object target, string member, string value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Unlike Unity's serializer, which writes only serialized fields and runs no property
            // setters, this walks from the component's own type up to, but not including,
            // Component, and sets the first writable, non-indexed property (running its setter) or
            // non-readonly field with that name, public or private, checking the property before
            // the field at each level.
            for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                var p = t.GetProperty(member, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    p.SetValue(target, Convert(value, p.PropertyType));
                    return true;
                }
                var f = t.GetField(member, flags | BindingFlags.DeclaredOnly);
                if (f != null && !f.IsInitOnly)
                {
                    f.SetValue(target, Convert(value, f.FieldType));
                    return true;
                }
            }
            return false;
        }

        /// <summary>Text to a field type: numbers, bool (1/0/true/false), enums, vectors and colours ("x,y,z"), string lists ("a,b").</summary>
        internal static object Convert(string value, Type type)
        {
            var inv = CultureInfo.InvariantCulture;
            if (type == typeof(string)) return value;
            if (type == typeof(bool)) return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(int) || type == typeof(float) || type == typeof(double) || type == typeof(long) || type == typeof(short) || type == typeof(byte))
            {
                return System.Convert.ChangeType(double.Parse(value, inv), type, inv);
            }
            if (typeof(Object).IsAssignableFrom(type)) return LoadAsset(value, type);
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
            {
                var parts = value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) array.SetValue(LoadAsset(parts[i], type.GetElementType()), i);
                return array;
            }
            if (type == typeof(string[])) return value.Split(',').Select(s => s.Trim()).ToArray();
            if (type == typeof(List<string>)) return value.Split(',').Select(s => s.Trim()).ToList();
            float[] n = value.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0 && !s.StartsWith("#"))
                .Select(s => float.Parse(s, inv)).ToArray();
            if (type == typeof(Vector3)) return new Vector3(At(n, 0), At(n, 1), At(n, 2));
            if (type == typeof(Vector2)) return new Vector2(At(n, 0), At(n, 1));
            if (type == typeof(Vector4)) return new Vector4(At(n, 0), At(n, 1), At(n, 2), At(n, 3));
            if (type == typeof(Color))
            {
                if (value.StartsWith("#"))
                {
                    string hex = value.Substring(1).PadRight(8, 'F');
                    return (Color)new Color32(System.Convert.ToByte(hex.Substring(0, 2), 16), System.Convert.ToByte(hex.Substring(2, 2), 16),
                        System.Convert.ToByte(hex.Substring(4, 2), 16), System.Convert.ToByte(hex.Substring(6, 2), 16));
                }
                return new Color(At(n, 0), At(n, 1), At(n, 2), n.Length > 3 ? n[3] : 1f);
            }
            throw new InvalidDataException("cannot convert '" + value + "' to " + type.Name);
        }

        /// <summary>An asset by Resources path; a material without a file is made once per name (e.g. "Materials/red" -> "red").</summary>
        static Object LoadAsset(string path, Type type)
        {
            Object asset = Resources.Load(path, type);
            if (asset != null || type != typeof(Material)) return asset;
            Material mat;
            if (!s_NamedMaterials.TryGetValue(path, out mat))
            {
                // Where Resources.Load finds no asset, Unity's gives null, but for a Material this
                // stub makes one with the Standard shader, named after the path's last part and
                // cached by full path, so "Materials/red" yields a material named "red" and every
                // later use of that path gets the same instance.
                s_NamedMaterials[path] = mat = new Material(Shader.Find("Standard")) { name = Path.GetFileName(path) };
            }
            return mat;
        }

        static float At(float[] n, int i) { return i < n.Length ? n[i] : 0f; }

        /// <summary>Component type by simple (or full) name across the loaded assemblies and the ones they reference.</summary>
        static Type FindComponentType(string name)
        {
            if (s_Types == null || !s_Types.ContainsKey(name))
            {
                LoadReferencedAssemblies();
                s_Types = new Dictionary<string, List<Type>>();
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = asm.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types.Where(x => x != null).ToArray();
                    }
                    foreach (var t in types.Where(x => typeof(Component).IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericTypeDefinition))
                    {
                        foreach (var key in new[] { t.Name, t.FullName })
                        {
                            List<Type> list;
                            if (!s_Types.TryGetValue(key, out list)) s_Types[key] = list = new List<Type>();
                            if (!list.Contains(t)) list.Add(t);
                        }
                    }
                }
            }
            List<Type> found;
            if (!s_Types.TryGetValue(name, out found)) return null;
            if (found.Count > 1) Debug.LogWarning("prefab component '" + name + "' is ambiguous; using " + found[0].FullName);
            return found[0];
        }

        static void LoadReferencedAssemblies()
        {
            var seen = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                foreach (var reference in queue.Dequeue().GetReferencedAssemblies())
                {
                    if (!seen.Add(reference.Name)) continue;
                    try
                    {
                        queue.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
