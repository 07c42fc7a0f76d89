// The start: plays the engine's part for the game's scripts. It loads scene 0, then reads commands
// from standard input, one a line, until the input ends (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Runs scene 0 first, then one command per input line; ReadLine returns null only at the
        /// end of the input, which ends the run.
        /// </summary>
        public static void Main()
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Run(line);
            }
        }

        public static void Start()
        {
            // The invariant culture makes float.Parse read "1.5" as one and a half, and makes
            // printed floats use a dot on any machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Engine.Start(Scenes.List);
        }

        /// Carries out one command; one that can't be carried out is reported.
        public static void Run(string line)
        {
            // Empty entries are dropped, so repeated spaces don't yield blank words; rest joins
            // the remaining words back with single spaces, so paths with spaces still match.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing, not even a frame.
            if (words.Length == 0) return;
            string rest = string.Join(" ", words.Skip(1));
            try
            {
                switch (words[0])
                {
                    case "frames":
                        // "frames 3" runs three frames; zero or a negative count runs none. A
                        // missing count throws, and the catch below reports it.
                        for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
                        break;
                    case "click":
                        // The words "right" and "shift" are removed wherever they stand. For
                        // example, "click right Canvas/ShopPanel/ShopSlot0" presses the right
                        // button on Canvas/ShopPanel/ShopSlot0.
                        string path = string.Join(" ", words.Skip(1).Where(w => w != "right" && w != "shift"));
                        // Shift is held only for the click's frame, because Frame clears the keys
                        // afterwards.
                        if (words.Contains("shift")) Input.keys.Add(KeyCode.LeftShift);
                        Press(path, words.Contains("right") ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left, true, true);
                        break;
                    case "press":
                    case "release":
                        // Each press or release has a frame of its own with only the down or only
                        // the up handlers, so no Button click is invoked.
                        Press(rest, PointerEventData.InputButton.Left, words[0] == "press", words[0] == "release");
                        break;
                    case "tap2":
                        // The double tap is placed at the current mouse position and set before
                        // Press, whose frame then clears it.
                        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = Input.mousePosition, tapCount = 2 } };
                        Press(rest, PointerEventData.InputButton.Left, true, true);
                        break;
                    case "enter":
                        // The target is found before the frame runs, so a missing object is
                        // reported without a frame passing. The handlers get a fresh
                        // PointerEventData.
                        GameObject entered = Target(rest);
                        Frame(() => { foreach (IPointerEnterHandler h in entered.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData()); });
                        break;
                    case "exit":
                        GameObject left = Target(rest);
                        Frame(() => { foreach (IPointerExitHandler h in left.GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData()); });
                        break;
                    case "mouse":
                        // The pointer position is never cleared, so it stays until the next mouse
                        // command.
                        Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                        break;
                    case "key":
                        // Only KeyCode's names parse; the key counts as held and newly down for
                        // exactly one frame.
                        KeyCode key = Enum.Parse<KeyCode>(words[1]);
                        Input.keys.Add(key);
                        Input.keysDown.Add(key);
                        Frame();
                        break;
                    case "axis":
                        // The last word is the value and the words between are the axis name;
                        // "axis Horizontal 1" sets Horizontal to 1. Axes persist, unlike keys, and
                        // run no frame.
                        Input.axes[string.Join(" ", words.Skip(1).SkipLast(1))] = float.Parse(words.Last());
                        break;
                    case "touch":
                        // The first four words after the command are two positions, so "still"
                        // must follow them: "touch 100 200 300 400 still" makes the first touch
                        // stationary.
                        float[] p = words.Skip(1).Take(4).Select(float.Parse).ToArray();
                        Input.touches = new[] { new Touch { phase = words.Contains("still") ? TouchPhase.Stationary : TouchPhase.Moved, position = new Vector2(p[0], p[1]) }, new Touch { phase = TouchPhase.Moved, position = new Vector2(p[2], p[3]) } };
                        Frame();
                        break;
                    case "show":
                        // Inactive objects are included, and a path matches when it ends the
                        // object's full path.
                        Show(Engine.Find(rest, true) ?? throw new ArgumentException("no object " + rest), "");
                        break;
                    default:
                        throw new ArgumentException("unknown command");
                }
            }
            catch (Exception e)
            {
                // After a failure, half-set keys or touches are cleared so they can't leak into
                // the next command's frame; axes and the pointer are kept.
                Input.keys.Clear();
                Input.touches = new Touch[0];
                Console.WriteLine("cannot do '" + line + "': " + e.Message);
            }
        }

        static GameObject Target(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);

        /// Pointer down and up on the object, then its Button's click, all within one frame.
        static void Press(string path, PointerEventData.InputButton button, bool down, bool up)
        {
            GameObject target = Target(path);
            PointerEventData data = new PointerEventData { button = button };
            // All handlers run in one frame's event slot, after Start and before Update.
            Frame(() =>
            {
                if (down) foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                if (up) foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                // Only a left press with both down and up counts as a click; an object without a
                // Button just skips it.
                if (down && up && button == PointerEventData.InputButton.Left) target.GetComponent<Button>()?.onClick.Invoke();
            });
        }

        /// One frame with the input of this command; keys and touches last only for it.
        static void Frame(Action events = null)
        {
            Engine.Frame(events);
            Input.keys.Clear();
            Input.keysDown.Clear();
            Input.touches = new Touch[0];
        }

        static void Show(GameObject go, string indent)
        {
            // Each line gives the name, an inactive mark, the world position, and every component
            // except the Transform.
            Console.WriteLine(indent + go.name + (go.activeSelf ? "" : " (inactive)") + " at " + go.transform.position
                + string.Concat(go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => " | " + Describe(c))));
            for (int i = 0; i < go.transform.childCount; i++)
            {
                // Each level down is indented by two more spaces.
                Show(go.transform.GetChild(i).gameObject, indent + "  ");
            }
        }

        static string Describe(Component c)
        {
            switch (c)
            {
                case Text text: return "Text \"" + text.text.Replace("\n", "\\n") + "\"";
                case Slider slider: return "Slider " + slider.value;
                case CanvasGroup group: return "CanvasGroup alpha " + group.alpha;
                case Image image: return "Image " + (image.sprite ? image.sprite.name : "none");
                case Camera camera: return "Camera fov " + camera.fieldOfView;
                case Animator animator: return "Animator " + string.Join(", ", animator.parameters.Select(p => p.Key + "=" + p.Value));
            }
            // Components outside the game's assembly are given by type name only.
            if (c.GetType().Assembly != typeof(GameMgr).Assembly) return c.GetType().Name;
            // Public instance fields and non-indexed public properties are taken only when
            // declared in the component's own assembly, so members inherited from the engine's
            // base classes are left out.
            var members = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.Assembly == c.GetType().Assembly).Select(f => (f.Name, f.FieldType, Value: f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.DeclaringType.Assembly == c.GetType().Assembly && p.GetIndexParameters().Length == 0)
                    .Select(p => (p.Name, p.PropertyType, Value: p.GetValue(c))));
            // Delegate-typed members are left out.
            return c.GetType().Name + " {" + string.Join(", ", members.Where(m => !typeof(Delegate).IsAssignableFrom(m.Item2)).Select(m => m.Name + "=" + Format(m.Value))) + "}";
        }

        /// <summary>
        /// A string is written whole even though it is enumerable; other enumerables print as a
        /// list, so an int[] holding 1 and 2 gives "[1, 2]".
        /// </summary>
        static string Format(object value) =>
            value == null ? "null" : value is string || !(value is IEnumerable list) ? value.ToString() : "[" + string.Join(", ", list.Cast<object>()) + "]";
    }
}
