// Stand-in for the DOTween tweening plug-in (DG.Tweening): transform.DOScale(...) with SetRelative,
// SetEase and SetLoops, and DOKill. The tweens run on the HOTween stand-in's frame loop.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

namespace DG.Tweening
{
    public enum Ease { InOutSine }

    public enum LoopType { Restart, Yoyo }

    public class Tweener
    {
        internal Holoville.HOTween.Tweener core;

        public Tweener SetRelative(bool isRelative = true) { core.relative = isRelative; return this; }

        /// <summary>The game's one ease, InOutSine, is HOTween's EaseInOutSine.</summary>
        public Tweener SetEase(Ease ease)
        {
            core.ease = EaseType.EaseInOutSine;
            return this;
        }

        /// <summary>loops: how many cycles, -1 for endless.</summary>
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            core.loops = loops == 0 ? 1 : loops;
            core.loopType = loopType == LoopType.Yoyo ? Holoville.HOTween.LoopType.Yoyo : Holoville.HOTween.LoopType.Restart;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var props = new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("localScale", endValue) };
            Holoville.HOTween.Tweener core = Holoville.HOTween.Tweener.Start(target, duration, props);
            core.fromDOTween = true;
            return new Tweener { core = core };
        }

        /// <summary>Stops the DOTween tweens of this target where they are; returns how many.</summary>
        public static int DOKill(this Component target)
        {
            return Holoville.HOTween.Tweener.Kill(target, true);
        }
    }
}
