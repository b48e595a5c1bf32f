/*
 * Drives the UI from typed lines. Run splits a line into words and handles wait and wheel without
 * a target. For the other commands it resolves the second word with Find, then sends a pointer
 * event, fills an input field or sets mouse input, and runs a frame so handlers act before the
 * next line. Find matches the slash path against every root's descendants, trying longer joined
 * names first. Show prints the active hierarchy with sizes and component state. Frame steps the
 * engine by FrameTime and sleeps that long in real time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using ZenFulcrum.EmbeddedBrowser;

namespace Example
{
    /// <summary>
    /// The typed commands: click, hover, leave, type, wheel, drag, wait, show. NAME is the first
    /// active object of that name, and NAME/CHILD/... walks its children; a name may hold '/'.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Seconds per frame, used both as the engine step and as the real sleep in Frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        /// <summary>
        /// One frame, paced in real time so that the server's answers arrive as they would.
        /// </summary>
        public static void Frame()
        {
            Engine.RunFrame(FrameTime);
            // The sleep is the frame length in whole milliseconds, truncated by the int cast.
            Thread.Sleep((int)(FrameTime * 1000));
        }

        public static void Wait(float seconds)
        {
            // Runs frames until the summed time reaches seconds, so wait 0.1 runs roughly five
            // frames, and zero or a negative value runs none.
            for (float t = 0; t < seconds; t += FrameTime)
            {
                Frame();
            }
        }

        public static string Run(string line)
        {
            // Empty entries are dropped, so "click  A" and "click A" are the same command.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing and prints nothing.
            if (words.Length == 0)
            {
                return "";
            }
            // The second word is the object path for most commands and the number for wait and
            // wheel; it is null when absent.
            string arg = words.Length > 1 ? words[1] : null;
            // wait and wheel take a number, not an object, so they return before any lookup;
            // Number throws on a missing or non-numeric argument.
            switch (words[0])
            {
                case "wait":
                    Wait(Number(arg));
                    return "";
                case "wheel":
                    Input.SetAxis("Mouse ScrollWheel", Number(arg));
                    Frame();
                    return "";
            }
            GameObject go = arg == null ? null : Find(arg);
            if (words[0] == "show" && arg == null)
            {
                return Show(null);
            }
            // A missing argument or an unresolved or inactive target ends here, so an unknown
            // command word with a bad target reports the object, not the command.
            if (go == null)
            {
                return "no active object " + arg + "\n";
            }
            PointerEventData data = new PointerEventData(EventSystem.current);
            switch (words[0])
            {
                case "show":
                    return Show(go);
                case "click":
                    // Marks the target as under the pointer before its click handlers run; leave
                    // clears it again.
                    EventSystem.current.pointerOver = go;
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
                    break;
                case "hover":
                    EventSystem.current.pointerOver = go;
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerEnterHandler);
                    break;
                case "leave":
                    EventSystem.current.pointerOver = null;
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
                    break;
                case "type":
                    InputField field = go.GetComponent<InputField>();
                    // Everything after the path, joined by single spaces, becomes the field text,
                    // then onEndEdit fires; "type Search/SearchInput red silk" enters "red silk".
                    field.text = string.Join(" ", words.Skip(2));
                    field.onEndEdit.Invoke(field.text);
                    break;
                case "drag":
                    EventSystem.current.pointerOver = go;
                    // Holds the left button and sets the X and Y axes from the third and fourth
                    // words, so "drag Map 5 -3" gives 5 and -3; two frames run, this one and the
                    // common one below.
                    Input.SetMouseButton(0, true);
                    Input.SetAxis("Mouse X", Number(words[2]));
                    Input.SetAxis("Mouse Y", Number(words[3]));
                    Frame();
                    break;
                default:
                    return "unknown command " + words[0] + "\n";
            }
            // A frame after every event lets handlers' changes settle before the next command or a
            // show reads them.
            Frame();
            return "";
        }

        static float Number(string text)
        {
            // Invariant culture makes "0.5" parse the same under any system locale.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The first active object named by a leading part of the path whose children hold the
        /// rest, each name taking as many parts as it can.
        /// </summary>
        public static GameObject Find(string path)
        {
            // Candidates include inactive objects; Walk checks activity itself. Every '/' splits
            // the path, and Walk rejoins parts so a name containing '/' can still match.
            Transform t = Walk(Roots().SelectMany(x => x.GetComponentsInChildren<Transform>()), path.Split('/'));
            return t == null ? null : t.gameObject;
        }

        static Transform Walk(IEnumerable<Transform> candidates, string[] parts)
        {
            // Longest prefix first: for A/B/C it tries an object named "A/B/C", then "A/B" with
            // child path C, then "A" with child path B/C. If a remainder fails, the next
            // same-named object or a shorter name is tried.
            for (int k = parts.Length; k > 0; k--)
            {
                string name = string.Join("/", parts.Take(k));
                foreach (Transform t in candidates.Where(x => x.name == name && x.gameObject.activeInHierarchy))
                {
                    // With the whole path used, t is the answer; otherwise only t's direct
                    // children are searched for the rest.
                    Transform found = k == parts.Length ? t : Walk(t.Cast<Transform>(), parts.Skip(k).ToArray());
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        static GameObject[] Roots()
        {
            // FindObjectsOfType returns active objects only, so these are the active scene roots.
            return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(x => x.transform.parent == null).ToArray();
        }

        /// <summary>
        /// The active objects under go (or every root), one a line, indented by depth, with what
        /// the screen would show of them.
        /// </summary>
        public static string Show(GameObject go)
        {
            StringBuilder text = new StringBuilder();
            foreach (GameObject root in go == null ? Roots() : new[] { go })
            {
                Show(root.transform, 0, text);
            }
            return text.ToString();
        }

        static void Show(Transform t, int depth, StringBuilder text)
        {
            // Two spaces per level, so a grandchild of the starting object is indented four
            // spaces.
            text.Append(new string(' ', depth * 2)).Append(t.name);
            RectTransform rect = t as RectTransform;
            if (rect.sizeDelta != Vector2.zero)
            {
                text.Append(" size=" + Math.Round(rect.sizeDelta.x, 2) + "x" + Math.Round(rect.sizeDelta.y, 2));
            }
            // Only x and y are compared; z shows up only inside the printed vector.
            if (t.localScale.x != 1 || t.localScale.y != 1)
            {
                text.Append(" scale=" + t.localScale);
            }
            if (t.localEulerAngles != Vector3.zero)
            {
                text.Append(" rotation=" + t.localEulerAngles);
            }
            // Each component adds its own fields in component order; when a component matches
            // several cases, the earliest case wins.
            foreach (Component c in t.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text x:
                        text.Append(" text=\"" + x.text + "\" #" + ColorUtility.ToHtmlStringRGB(x.color));
                        break;
                    case RawImage x:
                        text.Append(x.texture == null ? "" : " texture=" + Texture(x.texture));
                        // Colour is printed only when it differs from white, as RGB hex without
                        // alpha.
                        text.Append(x.color == Color.white ? "" : " color=#" + ColorUtility.ToHtmlStringRGB(x.color));
                        break;
                    case Image x:
                        text.Append(x.sprite == null ? "" : " sprite=" + x.sprite.name);
                        break;
                    case InputField x:
                        text.Append(" input=\"" + x.text + "\"");
                        break;
                    case Slider x:
                        text.Append(" slider=" + x.value);
                        break;
                    case Browser x:
                        text.Append(x.Url == null ? "" : " browser=" + x.Url);
                        break;
                    case VideoPlayer x:
                        // Playing takes precedence over paused; a stopped player shows only its
                        // URL.
                        text.Append(" video=" + x.url + (x.isPlaying ? " playing" : x.isPaused ? " paused" : ""));
                        break;
                    case Renderer x:
                        text.Append(x.material.mainTexture == null ? "" : " material=" + Texture(x.material.mainTexture));
                        break;
                }
            }
            text.Append('\n');
            foreach (Transform child in t)
            {
                // A child that is inactive by its own flag hides its whole subtree from the
                // listing.
                if (child.gameObject.activeSelf)
                {
                    Show(child, depth + 1, text);
                }
            }
        }

        static string Texture(Texture tx)
        {
            // For example "Cover 256x128".
            return tx.name + " " + tx.width + "x" + tx.height;
        }
    }
}
