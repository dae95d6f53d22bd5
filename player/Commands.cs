/*
 * Reads one typed line, splits it into words that respect double quotes, and dispatches on the
 * first word to actions that drive the game. The actions find components with Target, call their
 * methods by reflection, send pointer and mouse messages, set Input state or load scenes. Most
 * actions end with Engine.Frame so the game reacts before the next line is read. Argument, index,
 * format and missing-method errors are printed rather than thrown, so a run goes on after a bad
 * line. State builds a text snapshot from the game's statics and the loaded scenes' active
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The typed commands: click, type, tap, drag, key, mouse, scroll, scene, wait, pause, resume,
    /// state and quit.
    /// Each command is followed by one frame, as a button press is.
    /// </summary>
    public static class Commands
    {
        /// <summary>Runs one command line; false once the player should close.</summary>
        public static bool Run(string line)
        {
            // Quoted text stays one word, so a line such as type Field "two words" gives three
            // words.
            List<string> words = Split(line);
            // Blank lines and lines whose first word starts with # run no frame, and returning
            // true keeps the reader going.
            if (words.Count == 0 || words[0].StartsWith("#"))
                return true;
            // Only the verb is lowered; arguments keep their case because Target compares names
            // exactly.
            string verb = words[0].ToLowerInvariant();
            if (verb == "quit")
                return false;
            try
            {
                // A missing argument makes the list indexer throw ArgumentOutOfRangeException,
                // which is an ArgumentException and so is reported by the catch below.
                switch (verb)
                {
                    case "click": Click(words); break;
                    case "tap": Tap(Target(words[1]).gameObject); break;
                    case "drag": Drag(Target(words[1]).gameObject, Float(words[2]), Float(words[3])); break;
                    case "type": (Target(words[1]).GetComponent<InputField>() ?? throw new ArgumentException("no input field " + words[1])).text = words[2]; Engine.Frame(Game.FrameTime); break;
                    // The key name is matched ignoring case, so space and Space give the same
                    // KeyCode; an unknown name throws ArgumentException.
                    case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1], true)); Engine.Frame(Game.FrameTime); break;
                    case "mouse": Input.SetMousePosition(new Vector3(Float(words[1]), Float(words[2]), 0)); Engine.Frame(Game.FrameTime); break;
                    case "scroll": Input.SetScroll(Float(words[1])); Engine.Frame(Game.FrameTime); break;
                    case "scene":
                        // Only a third word of exactly add loads additively; with no third word,
                        // or any other, the loaded scenes are replaced.
                        SceneManager.LoadScene(words[1], words.Count > 2 && words[2] == "add" ? LoadSceneMode.Additive : LoadSceneMode.Single);
                        Engine.Frame(Game.FrameTime);
                        break;
                    case "wait":
                        float seconds = Float(words[1]);
                        // Long waits step a whole second at a time: wait 120 runs with a 1 s step,
                        // while wait 2 runs with 1/30 s steps.
                        Engine.Run(seconds, seconds > 60 ? 1f : Game.FrameTime);
                        break;
                    case "pause": Game.Leave(); Engine.Frame(Game.FrameTime); break;
                    case "resume": Game.Return(); Engine.Frame(Game.FrameTime); break;
                    // state prints the snapshot and runs no frame.
                    case "state": Console.Write(State()); break;
                    default: Console.WriteLine("unknown command: " + verb); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is MissingMethodException)
            {
                // Only these exception kinds are printed and swallowed; any other exception leaves
                // Run.
                Console.WriteLine("error: " + e.Message);
            }
            // Even after a successful command, the loop stops once Application.quitRequested is
            // true.
            return !Application.quitRequested;
        }

        /// <summary>
        /// Quotes only toggle quoting and are dropped, and a space outside quotes ends a word. The
        /// any flag lets an empty quoted string become a word while repeated spaces add none: a  ""
        /// b gives a, an empty word and b. Tabs are not separators.
        /// </summary>
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line.Trim())
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (c == ' ' && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
                else { word.Append(c); any = true; }
            }
            if (any)
                words.Add(word.ToString());
            return words;
        }

        /// <summary>
        /// The invariant culture makes 1.5 parse the same in every locale; bad text throws
        /// FormatException, which Run reports.
        /// </summary>
        static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Finds the component a command names: an object's name, a component's type, or
        /// Type[field=value]. Active objects come first; a scene button can reach an inactive one.
        /// </summary>
        public static Component Target(string name)
        {
            // Active components sort first. OrderBy is stable, so the order from
            // Scenes.AllComponents holds within each group, and FirstOrDefault then prefers an
            // active match.
            var all = Scenes.AllComponents().OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).ToList();
            string field = null, value = null, typeName = name;
            // open > 0 requires a type name before the bracket.
            int open = name.IndexOf('[');
            if (open > 0 && name.EndsWith("]"))
            {
                typeName = name.Substring(0, open);
                // Splitting at the first = only, Room[roomNum=2] gives type Room, field roomNum
                // and value 2. Without an = the pair has one element, and pair[1] throws
                // IndexOutOfRangeException, which Run reports.
                string[] pair = name.Substring(open + 1, name.Length - open - 2).Split('=', 2);
                field = pair[0];
                value = pair[1];
            }
            // Types are matched by their short Name, whatever their namespace.
            Component found = all.FirstOrDefault(c => c.GetType().Name == typeName && (field == null || FieldIs(c, field, value)));
            // Falling back to the object name only happens without a [field=value] filter: Rename
            // matches no type, so it finds the first object named Rename, active ones first.
            if (found == null && field == null)
                found = all.FirstOrDefault(c => c.gameObject.name == name);
            if (found == null)
                throw new ArgumentException("no object " + name);
            return found;
        }

        static bool FieldIs(Component c, string field, string value)
        {
            // An instance field of any visibility is tried first, then a property by name; if
            // neither exists, the value is null and the test fails.
            MemberInfo member = (MemberInfo)c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? c.GetType().GetProperty(field);
            object v = member is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)member)?.GetValue(c);
            // Engine objects match by their name, and a destroyed one never matches. Other values
            // compare as invariant strings ignoring case, so a bool True matches true. A null
            // value never matches.
            return v is UnityEngine.Object o ? o != null && o.name == value : v != null && string.Equals(Convert.ToString(v, CultureInfo.InvariantCulture), value, StringComparison.OrdinalIgnoreCase);
        }

        static void Click(List<string> words)
        {
            Component target = Target(words[1]);
            string method = words[2];
            string[] args = words.Skip(3).ToArray();
            // SetActive belongs to the GameObject, not to a component, so it is handled here; its
            // argument must parse as true or false.
            if (method == "SetActive")
            {
                target.gameObject.SetActive(bool.Parse(args[0]));
                Engine.Frame(Game.FrameTime);
                return;
            }
            // When words[1] named the object rather than a type, each component on it is tried in
            // turn; a type name or a filter tries only the found component.
            var candidates = (target.gameObject.name == words[1] && target.GetType().Name != words[1]
                ? target.GetComponents<Component>() : new[] { target });
            foreach (Component c in candidates)
            {
                // The first public instance method with this name and argument count is taken;
                // when none exists, the next component is tried.
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    values[i] = ConvertArg(args[i], ps[i].ParameterType);
                try
                {
                    // An exception thrown inside the called method arrives wrapped; the inner one
                    // is logged, and the frame below still runs.
                    object result = m.Invoke(c, values);
                    // A method that returns a value has it printed, such as GetCount returned "5".
                    if (m.ReturnType != typeof(void))
                        Console.WriteLine(method + " returned \"" + result + "\"");
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                // Only the first matching method is called, followed by one frame.
                Engine.Frame(Game.FrameTime);
                return;
            }
            // Reached when no candidate has a public method with that name and argument count; Run
            // prints the message.
            throw new MissingMethodException("no method " + method + " with " + args.Length + " arguments on " + words[1]);
        }

        /// <summary>
        /// Strings pass through unchanged. Enum names are matched ignoring case, and bool text goes
        /// through bool.Parse. Anything else goes through Convert.ChangeType with the invariant
        /// culture, so 2.5 becomes a float and 3 becomes an int.
        /// </summary>
        static object ConvertArg(string arg, Type type)
        {
            if (type == typeof(string)) return arg;
            if (type.IsEnum) return Enum.Parse(type, arg, true);
            if (type == typeof(bool)) return bool.Parse(arg);
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Where an object stands on the screen: through the main camera for a world object.</summary>
        static Vector3 ScreenPoint(GameObject go)
        {
            // An object with a 2D collider counts as a world object and is projected through the
            // main camera.
            if (go.GetComponent<Collider2D>() != null && Camera.main != null)
                return Camera.main.WorldToScreenPoint(go.transform.position);
            // Any other object, UI included, gets the screen centre: (960, 540, 0) on a 1920 by
            // 1080 screen.
            return new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }

        static void Send(GameObject go, string message, PointerEventData data)
        {
            // The pointer messages go through the event-system handler interfaces. Any other
            // message is called as a parameterless method of any visibility, and only on the
            // components that declare one.
            foreach (Component c in go.GetComponents<Component>())
            {
                switch (message)
                {
                    case "down": (c as IPointerDownHandler)?.OnPointerDown(data); break;
                    case "up": (c as IPointerUpHandler)?.OnPointerUp(data); break;
                    case "click": (c as IPointerClickHandler)?.OnPointerClick(data); break;
                    default:
                        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
                        break;
                }
            }
        }

        /// <summary>Pointer down, up and click on an object, with the mouse on it.</summary>
        public static void Tap(GameObject go)
        {
            Vector3 at = ScreenPoint(go);
            // One PointerEventData is shared by the down, up and click messages of this tap.
            var data = new PointerEventData(EventSystem.current);
            Input.SetMousePosition(at);
            Input.SetMouseButton(0, true);
            Send(go, "down", data);
            Send(go, "OnMouseDown", data);
            // A frame runs while the button is held, so game code that polls the button during an
            // update sees it down before the release.
            Engine.Frame(Game.FrameTime);
            Input.SetMouseButton(0, false);
            Send(go, "up", data);
            Send(go, "OnMouseUp", data);
            Send(go, "OnMouseUpAsButton", data);
            Send(go, "click", data);
            Engine.Frame(Game.FrameTime);
        }

        /// <summary>Presses on an object, moves the pointer to a screen point in steps and lets go.</summary>
        public static void Drag(GameObject go, float x, float y)
        {
            Vector3 from = ScreenPoint(go), to = new Vector3(x, y, 0);
            Input.SetMousePosition(from);
            Input.SetMouseButton(0, true);
            // The data is null because only named OnMouse messages are sent here, and that branch
            // ignores it.
            Send(go, "OnMouseDown", null);
            Engine.Frame(Game.FrameTime);
            // The engine sends OnMouseDrag every frame the button is held, so the last point gets a frame of its own.
            for (int step = 1; step <= 11; step++)
            {
                // Steps 1 to 10 each move a tenth of the way, and step 11 repeats the end point
                // through Math.Min. From (0,0) to (100,50), step 3 is at (30,15), and steps 10 and
                // 11 are both at (100,50).
                Input.SetMousePosition(Vector3.Lerp(from, to, Math.Min(step, 10) / 10f));
                Send(go, "OnMouseDrag", null);
                Engine.Frame(Game.FrameTime);
            }
            // The button is released only after the drag's last frame, then OnMouseUp follows.
            Input.SetMouseButton(0, false);
            Send(go, "OnMouseUp", null);
            Engine.Frame(Game.FrameTime);
        }

        /// <summary>The player's progress, then each loaded scene's active objects and their texts.</summary>
        public static string State()
        {
            var s = new StringBuilder();
            s.AppendLine("coins " + GameConstants.Coins + ", gems " + GameConstants.Gems + ", XP " + GameConstants.XP
                + ", XP level " + GameConstants.XPLevel + ", lives " + GameConstants.lifes + ", level " + GameConstants.Level);
            // The no-ads flag is read straight from PlayerPrefs and defaults to 0.
            s.AppendLine("purchases: no ads " + PlayerPrefs.GetInt("purchasednoads", 0) + ", x2 coins " + GameConstants.X2CoinsPurchased
                + ", unlock all " + GameConstants.UnlockAllPurchased + ", boosters " + GameConstants.tornado + "/" + GameConstants.glove + "/" + GameConstants.fireworks);
            AudioManager audio = AudioManager.instance;
            // The sound sources' current volumes are added only when an AudioManager instance
            // exists.
            s.AppendLine("sound: music " + GameConstants.MusicVolume + ", sfx " + GameConstants.SFXVolume + (audio == null ? "" : "; playing at music "
                + audio.bgMusic.volume + ", sfx " + audio.oneShot.volume));
            // Only catalogue items owned at least once are listed, each with its total count and
            // its count still in the inventory.
            var owned = Scenes.Catalogue.Where(i => GameConstants.instance.GetFurnitureCount(i.itemName) > 0)
                .Select(i => i.itemName + " x" + GameConstants.instance.GetFurnitureCount(i.itemName) + " (" + GameConstants.instance.GetFurnitureCountInInventory(i.itemName) + " unplaced)");
            s.AppendLine("furniture: " + string.Join(", ", owned));
            // The home line needs both GameRoom.instance and a main camera; the room shows -1 when
            // no room is selected.
            if (GameRoom.instance != null && Camera.main != null)
                s.AppendLine("home: " + GameRoom.instance.currentGameStatus + ", room " + (GameRoom.instance.currentSelectedRoom != null ? GameRoom.instance.currentSelectedRoom.roomNum : -1)
                    + ", camera " + Camera.main.transform.position + " size " + Camera.main.orthographicSize.ToString(CultureInfo.InvariantCulture)
                    + ", handler " + (Camera.main.GetComponent<CameraHandler>().cameraActive ? "on" : "off")
                    + ", item " + (GameRoom.instance.currentSelectedItem != null ? GameRoom.instance.currentSelectedItem.name + " " + GameRoom.instance.currentSelectedItem.itemId : "none"));
            BGChanger bg = UnityEngine.Object.FindObjectOfType<BGChanger>();
            // In the home the BG renderer's sprite is shown, elsewhere the first menu background's
            // sprite; a null sprite prints an empty name.
            if (bg != null)
                s.AppendLine("background: " + (GameRoom.instance != null ? bg.BG.sprite : bg.bgsMainMenu[0].sprite)?.name);
            // Each loaded scene is listed with its roots' subtrees, indented two spaces per level.
            foreach (Scene scene in Engine.Scenes)
            {
                s.AppendLine("scene " + scene.name + ":");
                foreach (GameObject root in scene.GetRootGameObjects())
                    Describe(root.transform, 1, s);
            }
            return s.ToString();
        }

        static void Describe(Transform t, int depth, StringBuilder s)
        {
            // An inactive object is skipped together with its whole subtree.
            if (!t.gameObject.activeSelf)
                return;
            // A Text component's text wins over an InputField's.
            string text = t.GetComponent<Text>()?.text ?? t.GetComponent<InputField>()?.text;
            s.Append(' ', depth * 2).Append(t.name);
            if (!string.IsNullOrEmpty(text))
                s.Append(": \"").Append(text).Append('"');
            // A slider adds its value and range, such as Volume: 0.5 in 0..1.
            if (t.GetComponent<Slider>() is Slider slider)
                s.Append(": ").Append(slider.value).Append(" in ").Append(slider.minValue).Append("..").Append(slider.maxValue);
            Image image = t.GetComponent<Image>();
            if (image != null && image.sprite != null)
                s.Append(" [").Append(image.sprite.name).Append(']');
            Item item = t.GetComponent<Item>();
            if (item != null && item.thisItem != null)
            {
                // A red tint prints red, white prints nothing, and any other tint prints selected.
                Color tint = item.GetComponent<SpriteRenderer>().color;
                s.Append(" [id ").Append(item.itemId).Append(", layer ").Append(item.layerId).Append(", rotation ").Append(item.thisItem.rotationID)
                    .Append(item.otherPart != null && item.otherPart.activeSelf ? " (other view)" : "").Append(", at ")
                    .Append(item.transform.localPosition.x.ToString("0.##", CultureInfo.InvariantCulture)).Append(' ')
                    .Append(item.transform.localPosition.y.ToString("0.##", CultureInfo.InvariantCulture))
                    .Append(tint == Color.red ? ", red" : tint == Color.white ? "" : ", selected").Append(']');
            }
            s.AppendLine();
            foreach (Transform child in t)
                Describe(child, depth + 1, s);
        }
    }
}
