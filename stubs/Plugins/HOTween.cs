// Stand-in for the HOTween tweening plug-in (Holoville.HOTween): HOTween.To tweens named fields or
// properties of any object (found by reflection) over time, with ease, delay, loops, scaled or
// unscaled time and completion callbacks; HOTween.Kill stops a target's tweens. Tweens advance once
// per frame from Engine.OnFrame. The DOTween stand-in runs on the same tween loop.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    /// <summary>
    /// Only five of HOTween's ease types exist in this stub. The real EaseType has many more, with
    /// In, Out and InOut forms of each curve.
    /// </summary>
    public enum EaseType { Linear, EaseOutQuad, EaseInOutSine, EaseOutExpo, EaseOutElastic }

    /// <summary>
    /// The real LoopType also has Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo, YoyoInverse }

    /// <summary>
    /// HOTween can also update tweens on LateUpdate and FixedUpdate. Here every tween advances once
    /// per Engine.OnFrame, on scaled time unless it is TimeScaleIndependentUpdate.
    /// </summary>
    public enum UpdateType { Update, TimeScaleIndependentUpdate }

    public class TweenEvent
    {
        public Tweener tween;
        public object[] parms;
    }

    /// <summary>
    /// This stub keeps only the options the game sets. HOTween's TweenParms offers many more, such
    /// as Id and OnStart and OnUpdate callbacks, which are absent here.
    /// </summary>
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal bool unscaled;
        internal Action onComplete;
        internal Action<TweenEvent> onCompleteWParms;
        internal object[] onCompleteParms;

        public TweenParms Prop(string propName, object endValue) { props.Add(new KeyValuePair<string, object>(propName, endValue)); return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Loops(int count) { loops = count; return this; }
        public TweenParms Loops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms UpdateType(UpdateType type) { unscaled = type == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate; return this; }
        public TweenParms OnComplete(Action function) { onComplete = function; return this; }
        public TweenParms OnComplete(Action<TweenEvent> function, params object[] funcParms)
        {
            onCompleteWParms = function;
            onCompleteParms = funcParms;
            return this;
        }
    }

    /// <summary>One running tween: a target, the members it drives, and its timing.</summary>
    public class Tweener
    {
        class Prop { public MemberInfo member; public object start, end; }

        internal object target;
        internal float duration, delayLeft, elapsed;
        internal EaseType ease = EaseType.EaseOutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool unscaled, relative, started, fromDOTween;
        internal Action onComplete;
        internal Action<TweenEvent> onCompleteWParms;
        internal object[] onCompleteParms;
        readonly List<Prop> props = new List<Prop>();
        readonly List<KeyValuePair<string, object>> wanted = new List<KeyValuePair<string, object>>();

        static readonly List<Tweener> running = new List<Tweener>();

        static Tweener()
        {
            Engine.OnFrame += UpdateAll;
            Engine.OnReset += () => running.Clear();
        }

        internal static Tweener Start(object target, float duration, List<KeyValuePair<string, object>> props)
        {
            var t = new Tweener { target = target, duration = duration };
            t.wanted.AddRange(props);
            running.Add(t);
            return t;
        }

        internal static int Kill(object target, bool dotween)
        {
            return running.RemoveAll(t => ReferenceEquals(t.target, target) && t.fromDOTween == dotween);
        }

        static void UpdateAll()
        {
            Exception error = null;
            foreach (var t in running.ToArray())
            {
                try
                {
                    if (running.Contains(t)) t.Step();
                }
                catch (Exception e)
                {
                    error = error ?? e;
                }
            }
            // The other tweens still advance; the first error then goes to the engine's report.
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        void Step()
        {
            var unityObject = target as UnityEngine.Object;
            if (target == null || (unityObject is object && unityObject == null))
            {
                running.Remove(this);
                return;
            }
            float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > 0) return;
                dt = -delayLeft;
                delayLeft = 0;
            }
            if (!started) Begin();
            elapsed += dt;
            bool done = duration <= 0 || (loops >= 0 && elapsed >= duration * loops);
            int cycle = done ? Math.Max(loops, 1) - 1 : (int)(elapsed / duration);
            float pos = done ? 1f : (elapsed - cycle * duration) / duration;
            float p = Eased(pos);
            if (cycle % 2 == 1 && loopType == LoopType.Yoyo) p = Eased(1f - pos);
            if (cycle % 2 == 1 && loopType == LoopType.YoyoInverse) p = 1f - p;
            foreach (var prop in props) Set(prop.member, Lerp(prop.start, prop.end, p));
            if (!done) return;
            running.Remove(this);
            if (onComplete != null) onComplete();
            if (onCompleteWParms != null) onCompleteWParms(new TweenEvent { tween = this, parms = onCompleteParms });
        }

        // Reads the start values when the tween actually starts (after its delay).
        void Begin()
        {
            started = true;
            foreach (var w in wanted)
            {
                MemberInfo m = Find(target.GetType(), w.Key);
                Type type = m is PropertyInfo pi ? pi.PropertyType : m is FieldInfo fi ? fi.FieldType : null;
                if (type == null)
                {
                    Debug.LogWarning("HOTween: " + target.GetType().Name + " has no property " + w.Key);
                    continue;
                }
                object start = Get(m);
                object end = type == typeof(float) ? Convert.ToSingle(w.Value)
                    : type == typeof(int) ? Convert.ToInt32(w.Value) : w.Value;
                if (relative) end = Add(start, end);
                props.Add(new Prop { member = m, start = start, end = end });
            }
        }

        static MemberInfo Find(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanRead && p.CanWrite) return p;
                FieldInfo f = t.GetField(name, flags);
                if (f != null) return f;
            }
            return null;
        }

        object Get(MemberInfo m) { return m is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)m).GetValue(target); }

        void Set(MemberInfo m, object value)
        {
            if (m is PropertyInfo p) p.SetValue(target, value);
            else ((FieldInfo)m).SetValue(target, value);
        }

        static object Lerp(object a, object b, float p)
        {
            switch (a)
            {
                case float f: return f + ((float)b - f) * p;
                // Whole steps only: the value reaches the end when the eased progress does.
                case int i: return i + (int)(((int)b - i) * p);
                case Vector3 v: return v + ((Vector3)b - v) * p;
                case Vector2 v2: return v2 + ((Vector2)b - v2) * p;
                case Color c: return c + ((Color)b - c) * p;
            }
            // Any other type stays at its start value and jumps to its end value only when the
            // tween completes. HOTween tweens more types through its plugins, such as Quaternion,
            // Rect and string.
            return p < 1f ? a : b;
        }

        static object Add(object a, object b)
        {
            switch (a)
            {
                case float f: return f + (float)b;
                case int i: return i + (int)b;
                case Vector3 v: return v + (Vector3)b;
                case Vector2 v2: return v2 + (Vector2)b;
                case Color c: return c + (Color)b;
            }
            return b;
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case EaseType.Linear: return t;
                case EaseType.EaseInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case EaseType.EaseOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case EaseType.EaseOutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    const float period = 0.3f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - period / 4) * (2 * Math.PI) / period)) + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    public static class HOTween
    {
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener t = Tweener.Start(target, duration, parms.props);
            t.ease = parms.ease;
            t.loops = parms.loops == 0 ? 1 : parms.loops;
            t.loopType = parms.loopType;
            t.delayLeft = parms.delay;
            t.unscaled = parms.unscaled;
            t.onComplete = parms.onComplete;
            t.onCompleteWParms = parms.onCompleteWParms;
            t.onCompleteParms = parms.onCompleteParms;
            return t;
        }

        /// <summary>Stops every tween of the target where it is; returns how many.</summary>
        public static int Kill(object target) { return Tweener.Kill(target, false); }
    }
}

namespace Holoville.HOTween.Plugins
{
    /// <summary>The scripts only name this namespace in a using; it holds nothing they call.</summary>
    public static class PluginsNamespace { }
}
