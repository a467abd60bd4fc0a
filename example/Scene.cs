// Plays the engine's part for one script of src/: builds its scene from tokens, fills its empty
// fields, activates it, then types, clicks, calls and plays frames, and prints what the scene shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Builds the objects one script needs, wakes them in a set order and runs text steps on them.
    /// Making a Scene clears whatever Host held before.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// DeclaredOnly: FindMember and Methods walk base types themselves, which also reaches
        /// private members declared in base classes.
        /// </summary>
        private const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Groups: 1 name, 2 component types, 3 tag, 4 position, 5 Euler angles, as in
        /// "box:Rigidbody#Player@0,1,0~0,90,0".
        /// </summary>
        private static readonly Regex ObjectToken = new Regex(@"^(\w+)(?::([\w,]*))?(?:#(\w+))?(?:@([-\d.,]+))?(?:~([-\d.,]+))?$");
        /// <summary>
        /// The scripts' assembly is searched first, so a script type wins over an engine type of
        /// the same name.
        /// </summary>
        private static readonly Assembly[] Assemblies = { typeof(Task_One).Assembly, typeof(GameObject).Assembly };
        private readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
        private readonly List<GameObject> roots = new List<GameObject>();
        private readonly List<Component> made = new List<Component>();
        private readonly TextWriter output;
        private readonly bool stopAtError;

        public Scene(string script, params string[] tokens) : this(Console.Out, false, script, tokens)
        {
        }

        // With stopAtError a step that fails throws instead of being reported and skipped.
        public Scene(TextWriter output, bool stopAtError, string script, params string[] tokens)
        {
            this.output = output;
            this.stopAtError = stopAtError;
            Host.Clear();
            // The script's object starts inactive, so no Awake runs before its fields are filled
            // and the leading settings made.
            GameObject holder = NewObject(script, null);
            Script = (MonoBehaviour)holder.AddComponent(FindType(script));
            named[script] = holder;
            foreach (string token in tokens.Where(t => t.StartsWith("+"))) holder.AddComponent(FindType(token.Substring(1)));
            foreach (string token in tokens.Where(IsObjectToken)) Declare(token);
            // The script is filled first; the components it makes land in made and are filled
            // next, one level deep only.
            Fill(Script, null);
            foreach (var component in made.ToList()) Fill(component, component.transform);
            // Leading declarations, + tokens and settings; Step acts only on the settings, so they
            // come before any Awake or Start.
            int first = tokens.TakeWhile(t => t.StartsWith("+") || IsObjectToken(t) || IsSetting(t)).Count();
            Do(tokens.Take(first).ToArray());
            // Other top-level objects wake before the script's own object.
            foreach (var root in roots.Where(r => r != holder)) root.SetActive(true);
            holder.SetActive(true);
            Host.RunStarts();
            Do(tokens.Skip(first).ToArray());
        }

        public MonoBehaviour Script { get; }

        public GameObject this[string name] => ObjectNamed(name);

        public Scene Do(params string[] tokens)
        {
            foreach (string token in tokens)
            {
                try
                {
                    Step(token);
                }
                catch (Exception e) when (!stopAtError)
                {
                    // The inner exception of a TargetInvocationException is what the called code
                    // threw. Later tokens still run.
                    output.WriteLine($"{token}: {(e is TargetInvocationException t ? t.InnerException : e).Message}");
                }
            }
            return this;
        }

        // A line an object: path, position, rotation and scale where not plain, and what it shows.
        public void Print()
        {
            foreach (GameObject g in Host.Objects)
            {
                Transform t = g.transform;
                var line = new List<string> { PathOf(t), t.position.ToString() };
                // Abs because q and -q are one rotation; |w| of 0.99999 or more is a turn under
                // about 0.5°, left unprinted.
                if (Math.Abs(t.rotation.w) < 0.99999f) line.Add("~" + t.eulerAngles);
                if (t.localScale.x != 1f || t.localScale.y != 1f || t.localScale.z != 1f) line.Add("scale " + t.localScale);
                if (!g.activeSelf) line.Add("inactive");
                foreach (var component in g.GetComponents<Component>())
                {
                    if (component is Behaviour behaviour && !behaviour.enabled) line.Add(component.GetType().Name + " disabled");
                    // LineRenderer is a Renderer, so its case must stay above the Renderer case.
                    switch (component)
                    {
                        case TMP_Text text:
                            line.Add(Quote(text.text));
                            break;
                        case TMP_InputField input:
                            line.Add("input " + Quote(input.text));
                            break;
                        case Rigidbody body:
                            line.Add($"v {body.linearVelocity} m {Show(body.mass)}");
                            break;
                        case LineRenderer lineRenderer:
                            line.Add("line " + string.Join(" ", Enumerable.Range(0, lineRenderer.positionCount).Select(lineRenderer.GetPosition)));
                            break;
                        case Renderer renderer:
                            line.Add("colour " + renderer.material.color);
                            break;
                    }
                }
                output.WriteLine(string.Join(" ", line));
            }
        }

        private static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        private static string Quote(string text) => "\"" + text.Replace("\n", "\\n") + "\"";

        /// <summary>
        /// A marker must follow a name; a bare word is read or called instead.
        /// </summary>
        private static bool IsObjectToken(string token) =>
            token.IndexOfAny(new[] { ':', '#', '@', '~' }) > 0 && ObjectToken.IsMatch(token);

        private static Type FindType(string name) =>
            Assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
            ?? throw new ArgumentException($"Нет скрипта или компонента {name}");

        /// <summary>
        /// Top-level objects start inactive and wait in roots for the constructor; children follow
        /// their parent.
        /// </summary>
        private GameObject NewObject(string name, Transform parent)
        {
            var g = new GameObject(name);
            if (parent == null)
            {
                g.SetActive(false);
                roots.Add(g);
            }
            else
            {
                g.transform.parent = parent;
            }
            return g;
        }

        // name:Type,Type#Tag@x,y,z~rx,ry,rz: the object for field name, the script's own, or a free one.
        private void Declare(string token)
        {
            Match match = ObjectToken.Match(token);
            // A known name, the script's included, gets the components, tag and place on its
            // existing object.
            if (!named.TryGetValue(match.Groups[1].Value, out GameObject g)) named[match.Groups[1].Value] = g = NewObject(match.Groups[1].Value, null);
            foreach (string type in match.Groups[2].Value.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                made.Add(g.AddComponent(FindType(type)));
            }
            if (match.Groups[3].Success) g.tag = match.Groups[3].Value;
            if (match.Groups[4].Success) g.transform.position = Vector(match.Groups[4].Value);
            if (match.Groups[5].Success)
            {
                Vector3 angles = Vector(match.Groups[5].Value);
                g.transform.rotation = Quaternion.Euler(angles.x, angles.y, angles.z);
            }
        }

        // Every empty object field gets a new object named after it; a field of the script's own
        // type gets the script. New objects of a component's fields go under its object.
        private void Fill(Component component, Transform parent)
        {
            var fields = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
            foreach (FieldInfo field in fields)
            {
                object current = field.GetValue(component);
                Type type = field.FieldType;
                // A destroyed engine object counts as empty; the cast to Object picks its
                // overloaded ==.
                if (current != null && !(current is Object o && o == null)) continue;
                object value;
                if (type == Script.GetType())
                {
                    value = Script;
                }
                else if (parent == null && named.TryGetValue(field.Name, out GameObject declared))
                {
                    value = Part(declared, type);
                }
                else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    GameObject g = NewObject(field.Name, parent);
                    // A Transform field takes the new object's existing transform.
                    value = type == typeof(GameObject) ? g : type == typeof(Transform) ? g.transform : g.AddComponent(type);
                    // Only the script's new components are queued for filling.
                    if (parent == null && value is Component part && !(part is Transform)) made.Add(part);
                }
                else if (typeof(Object).IsAssignableFrom(type))
                {
                    var asset = (Object)Activator.CreateInstance(type);
                    asset.name = field.Name;
                    value = asset;
                }
                else
                {
                    continue;
                }
                field.SetValue(component, value);
            }
        }

        private static object Part(GameObject g, Type type) =>
            type == typeof(GameObject) ? g : g.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);

        private GameObject ObjectNamed(string name) =>
            named.TryGetValue(name, out GameObject g) ? g
            : Host.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException($"Нет поля или объекта {name}");

        // Settings that come before the first click, call or run are made before the scene starts.
        private static bool IsSetting(string token)
        {
            // '=' must come before any '(': "speed=2" is a setting, "Aim(x=2)" a call. run= is a
            // step.
            int equals = token.IndexOf('='), paren = token.IndexOf('(');
            return equals > 0 && (paren < 0 || equals < paren) && !token.StartsWith("run=");
        }

        private void Step(string token)
        {
            if (token.StartsWith("+") || IsObjectToken(token)) return;
            // run= and mouseX= are tested first, since IsSetting would also take mouseX=.
            if (token.StartsWith("run=")) Host.Play(Number(token.Substring(4)));
            else if (token.StartsWith("mouseX=")) Host.MoveMouse(Number(token.Substring(7)));
            else if (token == "press") Host.Press();
            else if (token == "release") Host.Release();
            else if (IsSetting(token)) Set(token.Substring(0, token.IndexOf('=')), token.Substring(token.IndexOf('=') + 1));
            else Call(token);
        }

        // Types into an input field, moves a slider, or sets a value of the member's type.
        private void Set(string path, string text)
        {
            int dot = path.LastIndexOf('.');
            object target = dot < 0 ? Script : Resolve(path.Substring(0, dot));
            object owner = Owner(target, path.Substring(dot + 1)) ?? throw new ArgumentException($"Нет поля {path}");
            MemberInfo member = FindMember(owner.GetType(), path.Substring(dot + 1));
            object current = Get(owner, member);
            if (current is TMP_InputField input) input.text = text;
            else if (current is Slider slider) slider.value = Number(text);
            else if (member is FieldInfo field) field.SetValue(owner, Convert(text, field.FieldType));
            else ((PropertyInfo)member).SetValue(owner, Convert(text, ((PropertyInfo)member).PropertyType));
        }

        // A path starts at a field of the script or a named object and goes on with .member and [i].
        private object Resolve(string path)
        {
            object current = null;
            string[] segments = path.Split('.');
            // The first segment names a script member before an object; "cells[1][2]" indexes
            // twice.
            for (int i = 0; i < segments.Length; i++)
            {
                string[] parts = segments[i].Split('[');
                current = i > 0 ? Value(current, parts[0])
                    : FindMember(Script.GetType(), parts[0]) != null ? Value(Script, parts[0]) : ObjectNamed(parts[0]);
                foreach (string index in parts.Skip(1)) current = ((IList)current)[int.Parse(index.TrimEnd(']'))];
            }
            return current;
        }

        private static object Value(object target, string name)
        {
            // A name that is no GameObject member picks a component by type name, as in
            // "box.Rigidbody.mass".
            if (target is GameObject g && FindMember(typeof(GameObject), name) == null)
            {
                Component part = g.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == name);
                if (part != null) return part;
            }
            object owner = Owner(target, name) ?? throw new ArgumentException($"Нет поля {name} у {Show(target)}");
            return Get(owner, FindMember(owner.GetType(), name));
        }

        // The target itself, or the first component of its object that has the member.
        private static object Owner(object target, string name) =>
            FindMember(target.GetType(), name) != null ? target
            : (target as GameObject ?? (target as Component)?.gameObject)?.GetComponents<Component>().FirstOrDefault(c => FindMember(c.GetType(), name) != null);

        /// <summary>
        /// Fields are tried before properties at each level; the most derived declaration wins.
        /// </summary>
        private static MemberInfo FindMember(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                MemberInfo member = (MemberInfo)type.GetField(name, AnyMember) ?? type.GetProperty(name, AnyMember);
                if (member != null) return member;
            }
            return null;
        }

        private static object Get(object owner, MemberInfo member) =>
            member is FieldInfo field ? field.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);

        // Name clicks a Button or prints a value, else calls a method; on an object, each component's
        // method of that name.
        private void Call(string token)
        {
            int paren = token.IndexOf('(');
            string path = paren < 0 ? token : token.Substring(0, paren);
            // Arguments split on ';' since vectors use ','; "f()" has none.
            string[] args = paren < 0 ? new string[0]
                : token.Substring(paren + 1, token.LastIndexOf(')') - paren - 1).Split(';', StringSplitOptions.RemoveEmptyEntries);
            int dot = path.LastIndexOf('.');
            object target = dot < 0 ? Script : Resolve(path.Substring(0, dot));
            string name = path.Substring(dot + 1);
            object owner = Owner(target, name);
            // Only a bare name reads a member: a Button is clicked, another value printed, null
            // falls through to a method call.
            object value = paren < 0 && owner != null ? Get(owner, FindMember(owner.GetType(), name)) : null;
            if (value is Button button)
            {
                button.onClick.Invoke();
                return;
            }
            if (value != null)
            {
                output.WriteLine($"{path} = {Show(value)}");
                return;
            }
            bool called = false;
            // On an object every component with a fitting method is called. Overloads are told
            // apart only by argument count.
            foreach (object receiver in target is GameObject g ? g.GetComponents<Component>() : new[] { target })
            {
                MethodInfo method = Methods(receiver.GetType()).FirstOrDefault(m => m.Name == name && Fits(m, args.Length));
                if (method == null) continue;
                Invoke(receiver, method, args);
                called = true;
            }
            if (!called) throw new ArgumentException($"Нет метода {name}");
        }

        private static IEnumerable<MethodInfo> Methods(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(AnyMember)) yield return method;
            }
        }

        // A Collision takes an object name and, where one more argument is given, a contact normal.
        private static bool Fits(MethodInfo method, int count)
        {
            // Out parameters take no argument: OnHit(Collision) fits "OnHit(wall)" and
            // "OnHit(wall;0,1,0)".
            ParameterInfo[] parameters = method.GetParameters().Where(p => !p.IsOut).ToArray();
            return parameters.Length == count || parameters.Length == count - 1 && parameters.Any(p => p.ParameterType == typeof(Collision));
        }

        private void Invoke(object receiver, MethodInfo method, string[] args)
        {
            ParameterInfo[] parameters = method.GetParameters();
            var values = new object[parameters.Length];
            int next = 0;
            for (int i = 0; i < parameters.Length; i++)
            {
                // Ref and out parameters convert to their element type; out ones stay null until
                // the call fills them.
                Type type = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType;
                if (parameters[i].IsOut) continue;
                if (type == typeof(Collision))
                {
                    GameObject other = ObjectNamed(args[next++]);
                    // Without a given normal it points from the other object to the receiver:
                    // receiver at 0,0,0 and other at 0,2,0 give (0, -1, 0).
                    Vector3 normal = args.Length > parameters.Length
                        ? Vector(args[next++])
                        : (((Component)receiver).transform.position - other.transform.position).normalized;
                    values[i] = new Collision(other, normal);
                }
                else
                {
                    values[i] = Convert(args[next++], type);
                }
            }
            // Invoke writes ref and out results back into values for the loop below.
            object result = method.Invoke(method.IsStatic ? null : receiver, values);
            var shown = new List<string>();
            if (method.ReturnType != typeof(void)) shown.Add(Show(result));
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].ParameterType.IsByRef) shown.Add($"{parameters[i].Name}={Show(values[i])}");
            }
            if (shown.Count > 0) output.WriteLine($"{method.Name}: {string.Join(", ", shown)}");
        }

        private object Convert(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(float)) return Number(text);
            if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(bool)) return bool.Parse(text);
            if (type == typeof(Vector3)) return Vector(text);
            // "1.5,2" gives (1.5, 2); invariant culture keeps '.' as the decimal mark.
            if (type == typeof(Vector2)) return new Vector2(Number(text.Split(',')[0]), Number(text.Split(',')[1]));
            if (type == typeof(LayerMask)) return (LayerMask)int.Parse(text, CultureInfo.InvariantCulture);
            if (type.IsEnum) return Enum.Parse(type, text);
            // Any other type reads text as an object name and takes its first component of that
            // type, or null.
            return Part(ObjectNamed(text), type);
        }

        private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        private static Vector3 Vector(string text)
        {
            float[] n = text.Split(',').Select(Number).ToArray();
            return new Vector3(n[0], n[1], n[2]);
        }

        /// <summary>
        /// Floats show at most three decimals: 2.50001 prints "2.5".
        /// </summary>
        private static string Show(object value) => value switch
        {
            null => "null",
            float f => f.ToString("0.###", CultureInfo.InvariantCulture),
            Object o => o.name,
            _ => value.ToString()
        };
    }
}
