/*
 * Drives the game's scripts from typed commands in place of the engine's own loop. Start hooks
 * Scenes.Build to scene loads, builds the lasting objects, brings up ItemManager and the Home
 * scene, then runs the first frame. After that, each Execute call runs one command and then one
 * frame of FrameTime seconds. Commands that name a member go through Resolve, which turns
 * "Type[i].member[j]" into a live component or static Instance, the type, the member name and the
 * list index. Call, Tap, SetOrGet and Show act on that result, with JSON arguments parsed by
 * ParseArgs, converted by Convert and results printed by Describe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Does the engine's part for the game's scripts and takes typed commands: it starts the game,
    /// runs frames, and lets a player call, tap, set and show what the scenes hold.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Seconds of game time per frame; every command that is run ends with one frame of this
        /// length.
        /// </summary>
        public const float FrameTime = 0.1f;

        private const string Help = @"Commands (arguments are JSON values, separated by spaces):
  call Type[.i].Method args...   call a method of a scene component (the i-th of its type) or a static one
  tap Type[.i].field[j]          tap a button field (j: index in a list)
  set Type[.i].field json        set a component's or a static field
  get Type[.i].field             print a field's value
  show Type[i]                   show a component's objects: active flags, texts, sprites, colours
  active Type[i] true|false      open or close a scene object, as an inspector button does
  frames N                       run N frames of 0.1 s
  wait seconds                   run frames for that long
  load Scene                     load a scene (Home, Clan, Room, PvP, or any other name: empty)
  prefs get key | prefs set key json
  pause true|false               send OnApplicationPause
  quit                           send OnApplicationQuit and stop
  help";

        /// <summary>
        /// Groups: 1 type name, 2 optional component index, 3 member name, 4 optional list index.
        /// "ShowMemberInfor[1].avatar" gives ShowMemberInfor, 1, avatar and no fourth group;
        /// "UIRecommnedGun.skinShip1[2]" gives no second group and 2. Indices are digits only, so
        /// they are never negative.
        /// </summary>
        private static readonly Regex pathPattern = new Regex(@"^(\w+)(?:\[(\d+)\])?\.(\w+)(?:\[(\d+)\])?$");

        /// <summary>
        /// Starts the game as the engine does: the lasting objects, ItemManager's Awake, the Home
        /// scene, then the first frame (the Starts).
        /// </summary>
        public static void Start()
        {
            // Removing before adding keeps the handler attached once, even if Start runs again.
            SceneManager.sceneLoaded -= Scenes.Build;
            SceneManager.sceneLoaded += Scenes.Build;
            Scenes.BuildPersistent();
            // The Instance read is kept for its effect: it is the step the summary calls
            // ItemManager's Awake, and it is done before Home loads.
            ItemManager itemManager = Singleton<ItemManager>.Instance;
            SceneManager.LoadScene("Home");
            // Without this frame, the Home scene's scripts would wait for the first command's
            // frame.
            Engine.Frame(FrameTime);
        }

        /// <summary>
        /// Runs one command line and then one frame; false once the player quits.
        /// </summary>
        public static bool Execute(string line)
        {
            // Splits into at most two parts, the command word and the rest unsplit, so JSON
            // arguments keep their spaces: "set Foo.bar {"a": 1}" gives "set" and "Foo.bar {"a":
            // 1}". A blank or all-space line gives no parts.
            string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                // A blank line runs no frame.
                return true;
            }
            string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            // Every failure below, including bad numbers or missing arguments, is caught and
            // printed, so a mistyped line does not end the session.
            try
            {
                switch (parts[0])
                {
                    case "help":
                        Console.WriteLine(Help);
                        break;
                    case "call":
                        Call(rest);
                        break;
                    case "tap":
                        Tap(rest);
                        break;
                    case "set":
                    case "get":
                        SetOrGet(parts[0] == "set", rest);
                        break;
                    case "show":
                        // Appending .gameObject lets "Type[i]" fit the member path pattern; only
                        // the resolved holder (Item1) is used. If that holder is null or not a
                        // Component, Show gets null and reports nothing to show.
                        Show(Resolve(rest + ".gameObject").Item1 as Component);
                        break;
                    case "active":
                        // Splits on single spaces: "active Foo[1] false" gives the path and
                        // "false"; a missing flag throws IndexOutOfRange, which is caught below.
                        string[] activeArgs = rest.Split(' ');
                        ((Component)Resolve(activeArgs[0] + ".gameObject").Item1).gameObject.SetActive(bool.Parse(activeArgs[1]));
                        break;
                    case "frames":
                        // Runs N frames here plus the one after the switch, so "frames 3" advances
                        // four frames in all; zero or negative N runs only that last one.
                        for (int i = int.Parse(rest); i > 0; i--)
                        {
                            Engine.Frame(FrameTime);
                        }
                        break;
                    case "wait":
                        // Invariant culture makes "1.5" parse the same whatever the machine's
                        // locale.
                        Engine.Advance(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture), FrameTime);
                        break;
                    case "load":
                        SceneManager.LoadScene(rest);
                        break;
                    case "prefs":
                        Prefs(rest);
                        break;
                    case "pause":
                        Engine.Pause(bool.Parse(rest));
                        break;
                    case "quit":
                        Engine.Quit();
                        // Returns before the trailing frame, so no frame follows quit.
                        return false;
                    default:
                        Console.WriteLine("error: unknown command '" + parts[0] + "' (try help)");
                        // Unknown commands also return early and run no frame.
                        return true;
                }
            }
            catch (Exception e)
            {
                // Methods run through reflection (Call's Invoke) wrap what they throw in
                // TargetInvocationException; the inner exception names the game's own error.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
            }
            // Runs after successful and failed commands alike, so each non-blank, known line
            // advances time by one frame.
            Engine.Frame(FrameTime);
            return true;
        }

        /// <summary>
        /// The i-th live component of the named type (inactive ones too), or null.
        /// </summary>
        public static Component Find(string typeName, int index = 0)
        {
            // Matches the exact runtime type name, so a subclass is not found under its base's
            // name. The index counts among matches in the order the find returns them; an index
            // past the end gives null, which Resolve treats as a cue to try a static Instance.
            Component[] found = Object.FindObjectsOfType(typeof(Component)).Cast<Component>().Where(c => c.GetType().Name == typeName).ToArray();
            return index < found.Length ? found[index] : null;
        }

        private static Type FindType(string typeName)
        {
            // Looks only at top-level types of the assembly holding ItemManager; if two namespaces
            // share a short name, the first one returned wins.
            Type type = typeof(ItemManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName && !t.IsNested);
            if (type == null)
            {
                throw new ArgumentException("no type named " + typeName);
            }
            return type;
        }

        /// <summary>
        /// "Type[i].member[j]": the object that holds the member (null for a static one), its type
        /// and the member's name and list index.
        /// </summary>
        private static Tuple<object, Type, string, int> Resolve(string path)
        {
            Match match = pathPattern.Match(path);
            if (!match.Success)
            {
                throw new ArgumentException("expected Type[i].member[j], got '" + path + "'");
            }
            Type type = FindType(match.Groups[1].Value);
            // Paths naming InAppManager are refused here, before any lookup, so no command reaches
            // it.
            if (type == typeof(InAppManager))
            {
                throw new ArgumentException("the store is not reachable from the host");
            }
            // A missing [i] means the first match.
            object target = Find(type.Name, match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0);
            if (target == null)
            {
                // With no live component, falls back to a public static Instance property
                // (inherited ones included), then to a public static field Instance or instance
                // declared on the type itself. If none exists, target stays null and only static
                // members can be used.
                PropertyInfo instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                FieldInfo instanceField = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static) ?? type.GetField("instance", BindingFlags.Public | BindingFlags.Static);
                target = instance != null ? instance.GetValue(null) : instanceField != null ? instanceField.GetValue(null) : null;
            }
            // A -1 in the fourth slot means no [j]; Member then reads the whole value.
            return Tuple.Create(target, type, match.Groups[3].Value, match.Groups[4].Success ? int.Parse(match.Groups[4].Value) : -1);
        }

        private static void Call(string rest)
        {
            // Separates the path from everything after its first space, which is the argument
            // text.
            string[] parts = rest.Split(new[] { ' ' }, 2);
            Tuple<object, Type, string, int> resolved = Resolve(parts[0]);
            List<JToken> args = ParseArgs(parts.Length > 1 ? parts[1] : string.Empty);
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
            // Gathers every method of that name, public or not, static or instance, and tries
            // public ones first; the first whose parameters accept the arguments is invoked. With
            // M(string) and M(int) and argument 5, M(string) is rejected because Convert wants a
            // JSON string, so M(int) runs.
            IEnumerable<MethodInfo> candidates = resolved.Item2.GetMethods(flags).Where(m => m.Name == resolved.Item3).OrderBy(m => m.IsPublic ? 0 : 1);
            foreach (MethodInfo method in candidates)
            {
                object[] values;
                if (TryConvert(method.GetParameters(), args, out values))
                {
                    object target = method.IsStatic ? null : resolved.Item1;
                    // A matching instance method with no live holder ends the search with this
                    // error; later overloads are not tried.
                    if (target == null && !method.IsStatic)
                    {
                        throw new ArgumentException("no live " + resolved.Item2.Name + " in the scene");
                    }
                    object result = method.Invoke(target, values);
                    // Void calls print nothing; other results print through Describe.
                    if (method.ReturnType != typeof(void))
                    {
                        Console.WriteLine("= " + Describe(result));
                    }
                    return;
                }
            }
            throw new ArgumentException("no method " + resolved.Item2.Name + "." + resolved.Item3 + " takes these arguments");
        }

        private static void Tap(string path)
        {
            Tuple<object, Type, string, int> resolved = Resolve(path);
            // Reads the field or property, taking element [j] when it is given.
            object value = Member(resolved);
            Component component = value as Component;
            // Accepts a Button itself or any component whose GameObject carries one; a GameObject
            // or sprite value is not a Component and is refused.
            Button button = component == null ? null : component as Button ?? component.GetComponent<Button>();
            if (button == null)
            {
                throw new ArgumentException(path + " is not a button");
            }
            // A hidden button, or one under a hidden parent, cannot be tapped, just as it could
            // not be tapped on screen.
            if (!button.gameObject.activeInHierarchy)
            {
                throw new ArgumentException(path + " is not on screen");
            }
            button.onClick.Invoke();
        }

        private static void SetOrGet(bool set, string rest)
        {
            // Splits into the path and the JSON value; "set Foo.bar" with no value throws on
            // parts[1], and the error is reported.
            string[] parts = rest.Split(new[] { ' ' }, 2);
            Tuple<object, Type, string, int> resolved = Resolve(parts[0]);
            if (!set)
            {
                Console.WriteLine("= " + Describe(Member(resolved)));
                return;
            }
            // Only fields can be set; properties are readable through get but are not written
            // here. The [j] index is not applied, so the parsed value replaces the whole field.
            FieldInfo field = resolved.Item2.GetField(resolved.Item3, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
            if (field == null)
            {
                throw new ArgumentException("no field " + parts[0]);
            }
            // Static fields ignore the holder, so they can be set with no live component; Convert
            // rejects null for value types.
            field.SetValue(field.IsStatic ? null : resolved.Item1, Convert(JToken.Parse(parts[1]), field.FieldType));
        }

        private static object Member(Tuple<object, Type, string, int> resolved)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
            FieldInfo field = resolved.Item2.GetField(resolved.Item3, flags);
            // A field wins over a property of the same name.
            PropertyInfo property = field == null ? resolved.Item2.GetProperty(resolved.Item3, flags) : null;
            if (field == null && property == null)
            {
                throw new ArgumentException("no member " + resolved.Item2.Name + "." + resolved.Item3);
            }
            // GetGetMethod(true) also finds a non-public getter, so private properties can be
            // read.
            bool isStatic = field != null ? field.IsStatic : property.GetGetMethod(true).IsStatic;
            if (!isStatic && resolved.Item1 == null)
            {
                throw new ArgumentException("no live " + resolved.Item2.Name + " in the scene");
            }
            object value = field != null ? field.GetValue(resolved.Item1) : property.GetValue(resolved.Item1);
            // With [j], the value must be an array or list; an index past its end throws and is
            // reported.
            return resolved.Item4 >= 0 ? ((IList)value)[resolved.Item4] : value;
        }

        private static void Prefs(string rest)
        {
            // Splits into up to three parts: the op, the key and the JSON value, which keeps its
            // spaces.
            string[] parts = rest.Split(new[] { ' ' }, 3);
            // Any op other than get is treated as set.
            if (parts[0] == "get")
            {
                string text = PlayerPrefs.GetString(parts[1], null);
                float number = PlayerPrefs.GetFloat(parts[1], float.NaN);
                // Prints (none) for a missing key. Otherwise it prints the string if GetString
                // returns one, else the float, and falls back to the int when GetFloat gives back
                // its NaN default.
                Console.WriteLine("= " + (!PlayerPrefs.HasKey(parts[1]) ? "(none)" : text ?? (float.IsNaN(number) ? PlayerPrefs.GetInt(parts[1]).ToString() : number.ToString())));
                return;
            }
            JToken value = JToken.Parse(parts[2]);
            // The JSON kind picks the store: "prefs set coins 250" calls SetInt, "2.5" calls
            // SetFloat, and a quoted "Ace" calls SetString.
            if (value.Type == JTokenType.Integer)
            {
                PlayerPrefs.SetInt(parts[1], (int)value);
            }
            else if (value.Type == JTokenType.Float)
            {
                PlayerPrefs.SetFloat(parts[1], (float)value);
            }
            else
            {
                PlayerPrefs.SetString(parts[1], (string)value);
            }
        }

        /// <summary>
        /// Prints the object tree of a component: active flags, texts, sprites and colours.
        /// </summary>
        private static void Show(Component component)
        {
            if (component == null)
            {
                throw new ArgumentException("nothing to show");
            }
            ShowObject(component.gameObject, 0);
        }

        private static void ShowObject(GameObject go, int depth)
        {
            // Indents two spaces per level. "(hidden)" reflects only the object's own active flag,
            // so children of a hidden object may print without it.
            string line = new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " (hidden)");
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            if (text != null)
            {
                line += " text=\"" + text.text + "\"";
            }
            if (image != null)
            {
                // Colour is printed only when it is not plain white.
                line += " sprite=" + (image.sprite == null ? "none" : image.sprite.name) + (image.color == Color.white ? "" : " color=" + image.color);
            }
            Console.WriteLine(line);
            // Walks depth-first in child order, so the printout follows the hierarchy.
            for (int i = 0; i < go.transform.childCount; i++)
            {
                ShowObject(go.transform.GetChild(i).gameObject, depth + 1);
            }
        }

        private static List<JToken> ParseArgs(string text)
        {
            List<JToken> args = new List<JToken>();
            // SupportMultipleContent lets a space-separated run of JSON values be read one after
            // another: 5 "x" {"k":1} yields three tokens, and empty text yields none.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(text)) { SupportMultipleContent = true })
            {
                while (reader.Read())
                {
                    args.Add(JToken.ReadFrom(reader));
                }
            }
            return args;
        }

        private static bool TryConvert(ParameterInfo[] parameters, List<JToken> args, out object[] values)
        {
            values = new object[parameters.Length];
            // More arguments than parameters rules the method out.
            if (args.Count > parameters.Length)
            {
                return false;
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                // Trailing parameters without an argument take their declared default, and a
                // missing one with no default rules the method out. M(int a, bool b = false) given
                // 5 gets 5 and false.
                if (i >= args.Count)
                {
                    if (!parameters[i].HasDefaultValue)
                    {
                        return false;
                    }
                    values[i] = parameters[i].DefaultValue;
                    continue;
                }
                try
                {
                    values[i] = Convert(args[i], parameters[i].ParameterType);
                }
                catch (Exception)
                {
                    // A conversion failure counts as a mismatch, so Call moves on to the next
                    // overload.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// JSON to the parameter's type; Photon properties become Hashtables of ints, floats,
        /// strings and bools, and a player is named by its ID.
        /// </summary>
        private static object Convert(JToken token, Type type)
        {
            if (token.Type == JTokenType.Null)
            {
                // Null is refused for any value type, nullable structs included, since
                // typeof(int?) is itself a value type.
                if (type.IsValueType)
                {
                    throw new ArgumentException("null for a value");
                }
                return null;
            }
            // Hashtable parameters, and object parameters given a JSON object, become Photon
            // Hashtables. Their values convert with type object, so nested objects become nested
            // Hashtables. {"score":3,"ready":true} gives score=3 as an int and ready=true as a
            // bool.
            if (type == typeof(Hashtable) || (type == typeof(object) && token is JObject))
            {
                Hashtable table = new Hashtable();
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    table[property.Name] = Convert(property.Value, typeof(object));
                }
                return table;
            }
            if (type == typeof(object))
            {
                JValue value = (JValue)token;
                // JSON integers become int and decimals become float rather than Json.NET's long
                // and double; strings and bools pass through as they are.
                return token.Type == JTokenType.Integer ? (object)(int)value : token.Type == JTokenType.Float ? (object)(float)value : value.Value;
            }
            if (type == typeof(PhotonPlayer))
            {
                // The token is a player ID. First throws if no listed player has it; Execute
                // reports that error, and inside TryConvert it counts as a mismatch.
                return PhotonNetwork.playerList.First(p => p.ID == (int)token);
            }
            // Without this check, ToObject would turn numbers into text and a string overload
            // would match numeric arguments.
            if (type == typeof(string) && token.Type != JTokenType.String)
            {
                throw new ArgumentException("not a string");
            }
            // Enum names must match a defined member exactly; numbers skip this check and go
            // straight to ToObject.
            if (type.IsEnum && token.Type == JTokenType.String && !Enum.IsDefined(type, (string)token))
            {
                throw new ArgumentException("no such " + type.Name);
            }
            return token.ToObject(type);
        }

        private static string Describe(object value)
        {
            // Scalars, engine objects, players and dates print via ToString; anything else prints
            // as JSON, with reference loops skipped.
            if (value == null || value is string || value.GetType().IsPrimitive || value is Enum || value is Object || value is PhotonPlayer || value is DateTime)
            {
                return value == null ? "null" : value.ToString();
            }
            return JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }
    }
}
