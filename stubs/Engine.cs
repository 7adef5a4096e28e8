// Stand-in for Unity's player loop, driven by hand: frames (Starts, Updates, coroutines, Invokes,
// tweens, Destroys), deferred Destroy, and the records the console reports (sounds, messages, errors).
// EngineInput.cs has the other half: finding objects, clicks, holds, sliders and look.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static partial class Engine
    {
        /// <summary>One frame: Time.deltaTime.</summary>
        public const float FrameTime = 1f / 30;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Tween> tweens = new List<Tween>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<GameObject> pendingMessages = new List<GameObject>();
        internal static double time;
        internal static int frame;
        const double Epsilon = 1e-6;

        /// <summary>Scene roots in creation order (inactive ones included).</summary>
        public static List<GameObject> Roots { get { return roots; } }

        /// <summary>Names of the clips played with AudioSource.PlayOneShot.</summary>
        public static List<string> Sounds { get; } = new List<string>();

        /// <summary>Every Debug.LogError text, caught exceptions included.</summary>
        public static List<string> Errors { get; } = new List<string>();

        /// <summary>Clones of the Resources prefab with this name are floating messages.</summary>
        public static string MessagePrefabName;

        /// <summary>The Text of each floating message, read at the end of each Click, Hold, Slide
        /// and Wait.</summary>
        public static List<string> Messages { get; } = new List<string>();

        // ---- the player loop ----

        /// <summary>One frame: pending Starts, Updates, coroutines, Invokes, tweens, then Destroys.</summary>
        public static void Frame()
        {
            frame++;
            // Time advances by exactly FrameTime on every frame, so Time.deltaTime is fixed; in
            // Unity it follows the real length of each frame.
            time += FrameTime;
            Input.down = Input.pendingDown;
            Input.up = Input.pendingUp;
            Input.pendingDown = Input.pendingUp = false;

            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Lifecycle.Send(mb, "Start");
                }
            foreach (MonoBehaviour mb in all)
                if (mb.started && mb.isActiveAndEnabled)
                    Lifecycle.Send(mb, "Update");

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { co.done = true; continue; }
                if (co.lastStepFrame == frame) continue;
                if (co.waitFor != null)
                {
                    if (!co.waitFor.done) continue;
                    co.waitFor = null;
                }
                if (co.waitUntil > time + Epsilon) continue;
                co.waitUntil = double.NegativeInfinity;
                co.lastStepFrame = frame;
                co.Step();
            }
            coroutines.RemoveAll(c => c.done);

            foreach (PendingInvoke inv in invokes.OrderBy(i => i.due).ToArray())
            {
                if (inv.due > time + Epsilon || !invokes.Remove(inv)) continue;
                if (inv.owner.destroyed) continue;
                try { inv.method.Invoke(inv.owner, System.Reflection.BindingFlags.DoNotWrapExceptions, null, null, null); }
                catch (Exception e) { LogException(e, "Invoke " + inv.owner.GetType().Name + "." + inv.name); }
            }

            foreach (Tween t in tweens.ToArray()) t.Advance(FrameTime);
            tweens.RemoveAll(t => t.finished);

            RunDestroys();
            Input.down = Input.up = false;
        }

        /// <summary>Runs frames for that many seconds (rounded up to whole frames).</summary>
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames; i++) Frame();
            ReadMessages();
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (obj == null) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform of " + obj.name + " is not allowed; destroy its GameObject.");
                return;
            }
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void RunDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyTree(go);
                else if (obj is Component c) DestroyComponent(c);
                else obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            GameObject[] tree = go.Walk(true).ToArray();
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); Lifecycle.Disable(mb); }
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Lifecycle.Send(mb, "OnDestroy");
            go.transform.Detach();
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) Forget(mb);
                }
                g.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                Lifecycle.Disable(mb);
                if (mb.awoken) Lifecycle.Send(mb, "OnDestroy");
                Forget(mb);
            }
            c.gameObject?.components.Remove(c);
            c.destroyed = true;
        }

        static void Forget(MonoBehaviour mb)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, mb)) co.done = true;
        }

        internal static void LogException(Exception e, string where)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")\n" + e.StackTrace);
        }

        // ---- floating messages ----

        internal static void NoteClone(GameObject source, GameObject clone)
        {
            if (!string.IsNullOrEmpty(MessagePrefabName) && source.name == MessagePrefabName)
                pendingMessages.Add(clone);
        }

        static void ReadMessages()
        {
            foreach (GameObject clone in pendingMessages.ToArray())
            {
                Text text = clone.GetComponentInChildren<Text>(true);
                string s = text is null ? "" : text.text;
                if (s.Length > 0) Messages.Add(s);
                if (s.Length > 0 || clone.destroyed) pendingMessages.Remove(clone);
            }
        }
    }
}
