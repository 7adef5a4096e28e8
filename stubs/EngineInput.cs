// Stand-in for Unity's input and event system, driven by hand: finding objects by path, clicks,
// holds and slider moves routed to the pointer handlers, and a text "look" at the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static partial class Engine
    {
        // ---- finding ----

        /// <summary>The first active object, in draw order, whose path from a root is name or ends
        /// with "/" + name; null if none. Nothing under an inactive object is found.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] want = name.Trim('/').Split('/');
            var path = new List<string>();
            foreach (GameObject r in roots.ToArray())
            {
                GameObject found = FindUnder(r, want, path);
                if (!(found is null)) return found;
            }
            return null;
        }

        static GameObject FindUnder(GameObject g, string[] want, List<string> path)
        {
            if (!g.activeInHierarchy) return null;
            path.Add(g.name);
            try
            {
                if (EndsWith(path, want)) return g;
                foreach (Transform child in g.transform.children.ToArray())
                {
                    GameObject found = FindUnder(child.gameObject, want, path);
                    if (!(found is null)) return found;
                }
                return null;
            }
            finally { path.RemoveAt(path.Count - 1); }
        }

        static bool EndsWith(List<string> path, string[] want)
        {
            if (want.Length > path.Count) return false;
            int offset = path.Count - want.Length;
            for (int i = 0; i < want.Length; i++)
                if (path[offset + i] != want[i]) return false;
            return true;
        }

        static string PathOf(GameObject g)
        {
            var parts = new List<string>();
            for (Transform t = g.transform; !(t is null); t = t.parent) parts.Add(t.name);
            parts.Reverse();
            return string.Join("/", parts);
        }

        // ---- pointer input ----

        sealed class Press
        {
            public GameObject target;
            public IPointerDownHandler down;
            public IPointerUpHandler up;
            public IPointerClickHandler click;
        }

        /// <summary>Where a press on g lands, or the reason it is refused.</summary>
        static string Aim(GameObject g, bool needClick, out Press press)
        {
            press = null;
            Graphic top = null;
            foreach (GameObject each in g.Walk(false))
                foreach (Component c in each.components)
                    if (c is Graphic gr && gr.raycastTarget && gr.enabled) top = gr;
            if (top is null)
                return PathOf(g) + " has no active Graphic with raycastTarget on or under it";
            GameObject group = BlockedBy(top.gameObject);
            if (!(group is null))
                return PathOf(g) + " is under " + PathOf(group) + ", whose CanvasGroup blocks clicks";
            GameObject cover = CoveredBy(top.gameObject);
            if (!(cover is null))
                return PathOf(g) + " is covered by " + PathOf(cover);
            press = new Press { target = top.gameObject };
            for (Transform t = top.transform; !(t is null); t = t.parent)
                foreach (Component c in t.gameObject.components)
                {
                    bool handles = c is Behaviour b && b.enabled;
                    if (press.down == null && handles && c is IPointerDownHandler d) press.down = d;
                    if (press.up == null && handles && c is IPointerUpHandler u) press.up = u;
                    if (press.click == null && c is IPointerClickHandler k && (handles || c is Button)) press.click = k;
                }
            if (needClick && press.click is Button button && (!button.interactable || !button.enabled))
                return "the button " + PathOf(button.gameObject) + " is " + (button.enabled ? "not interactable" : "disabled");
            if (needClick ? press.down == null && press.up == null && press.click == null : press.down == null && press.up == null)
                return "nothing at or above " + PathOf(press.target) + " takes a " + (needClick ? "click" : "press");
            return null;
        }

        /// <summary>The object at or above g whose CanvasGroup blocks clicks, or null.</summary>
        static GameObject BlockedBy(GameObject g)
        {
            for (Transform t = g.transform; !(t is null); t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c is CanvasGroup cg && cg.enabled && !cg.blocksRaycasts) return t.gameObject;
            return null;
        }

        /// <summary>With no geometry here, a panel's background stands for an Image that fills the
        /// screen: an enabled Image with raycastTarget on, on an object with a CanvasGroup, where no
        /// CanvasGroup blocks clicks. It covers everything drawn before it. Returns the first
        /// background drawn after target, or null.</summary>
        static GameObject CoveredBy(GameObject target)
        {
            bool after = false;
            foreach (GameObject r in roots.ToArray())
                foreach (GameObject each in r.Walk(false))
                {
                    Image image = each.GetComponent<Image>();
                    if (after && !(each.GetComponent<CanvasGroup>() is null) && !(image is null) && image.enabled
                        && image.raycastTarget && BlockedBy(each) is null)
                        return each;
                    after |= ReferenceEquals(each, target);
                }
            return null;
        }

        static GameObject FindOrThrow(string name)
        {
            GameObject g = Find(name);
            if (g is null) throw new InvalidOperationException("no active object named \"" + name + "\"");
            return g;
        }

        static void Send(string what, Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e, what); }
        }

        /// <summary>Pointer down, up and click on the topmost raycast target at or under the named
        /// object, each to the nearest handler at or above it. Runs no frames.</summary>
        public static void Click(string name)
        {
            GameObject g = FindOrThrow(name);
            string refusal = Aim(g, true, out Press press);
            if (refusal != null) throw new InvalidOperationException("click refused: " + refusal);
            var data = new PointerEventData();
            Input.pendingDown = true;
            if (press.down != null) Send("OnPointerDown of " + name, () => press.down.OnPointerDown(data));
            Input.pendingUp = true;
            if (press.up != null) Send("OnPointerUp of " + name, () => press.up.OnPointerUp(data));
            if (press.click != null) Send("OnPointerClick of " + name, () => press.click.OnPointerClick(data));
            ReadMessages();
        }

        /// <summary>Pointer down, 0.4 s of frames, pointer up.</summary>
        public static void Hold(string name)
        {
            GameObject g = FindOrThrow(name);
            string refusal = Aim(g, false, out Press press);
            if (refusal != null) throw new InvalidOperationException("hold refused: " + refusal);
            var data = new PointerEventData();
            Input.pendingDown = true;
            if (press.down != null) Send("OnPointerDown of " + name, () => press.down.OnPointerDown(data));
            Wait(0.4f);
            Input.pendingUp = true;
            if (press.up != null && !(press.up is Object o && o == null))
                Send("OnPointerUp of " + name, () => press.up.OnPointerUp(data));
            ReadMessages();
        }

        /// <summary>Sets the value of the Slider at or under the named object.</summary>
        public static void Slide(string name, float value)
        {
            GameObject g = FindOrThrow(name);
            Slider slider = g.GetComponentInChildren<Slider>();
            if (slider is null) throw new InvalidOperationException("slide refused: " + PathOf(g) + " has no active Slider");
            if (!slider.interactable || !slider.enabled)
                throw new InvalidOperationException("slide refused: the slider " + PathOf(slider.gameObject) + " is not interactable");
            GameObject group = BlockedBy(slider.gameObject);
            if (!(group is null))
                throw new InvalidOperationException("slide refused: " + PathOf(g) + " is under " + PathOf(group) + ", whose CanvasGroup blocks input");
            Send("Slider.onValueChanged of " + name, () => slider.value = value);
            ReadMessages();
        }

        // ---- look ----

        /// <summary>The active objects under name (default: every active root), one a line,
        /// indented: name, "its text", &lt;its image's sprite&gt;, slider value, and [click] where a
        /// click on an object with its own pointer handler is accepted ([disabled] or [blocked]
        /// where it is refused, [blocked] also where a panel covers it).</summary>
        public static string Look(string name = null)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(name))
            {
                foreach (GameObject r in roots.ToArray())
                    if (r.activeInHierarchy) LookAt(r, 0, r.name, sb);
            }
            else
            {
                GameObject g = FindOrThrow(name);
                LookAt(g, 0, PathOf(g), sb);
            }
            return sb.ToString();
        }

        static string ColorHex(Color c)
        {
            float[] channels = { c.r, c.g, c.b, c.a };
            return string.Concat(channels.Select(v => Mathf.RoundToInt(Math.Clamp(v, 0f, 1f) * 255).ToString("X2")));
        }

        static void LookAt(GameObject g, int depth, string label, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(label);
            Text text = g.GetComponent<Text>();
            if (!(text is null) && text.enabled) sb.Append(" \"").Append(text.text.Replace("\r", "").Replace("\n", "\\n")).Append('"');
            Image image = g.GetComponent<Image>();
            if (!(image is null) && image.enabled && image.sprite != null) sb.Append(" <").Append(image.sprite.name).Append('>');
            if (!(image is null) && image.enabled && ColorHex(image.color) != "FFFFFFFF") sb.Append(" color=#").Append(ColorHex(image.color));
            Slider slider = g.GetComponent<Slider>();
            if (!(slider is null)) sb.Append(" slider=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            bool ownsHandler = g.components.Any(c => c is IPointerDownHandler || c is IPointerUpHandler || c is IPointerClickHandler);
            if (ownsHandler)
            {
                Button button = g.GetComponent<Button>();
                string refusal = Aim(g, true, out _);
                if (refusal == null) sb.Append(" [click]");
                else if (!(button is null) && (!button.interactable || !button.enabled)) sb.Append(" [disabled]");
                else if (refusal.Contains("CanvasGroup") || refusal.Contains("covered")) sb.Append(" [blocked]");
            }
            sb.Append('\n');
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) LookAt(child.gameObject, depth + 1, child.name, sb);
        }
    }
}
