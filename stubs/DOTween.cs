// Stand-in for DOTween (DG.Tweening): a tween of a RectTransform's anchoredPosition.x that waits out
// its delay, then eases (OutQuad, DOTween's default) from where the value stands to the end value
// over the duration; duration 0 jumps. As in DOTween, a hidden game object's Update advances every
// tween by the frame's time. Only the members that the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal float delay;
        internal float duration;
        internal float elapsed;
        internal UnityEngine.Object target;
        internal Func<float> getter;
        internal Action<float> setter;
        internal float endValue;
        private float mStartValue;
        private bool mStarted;

        // Returns true once the tween is complete or its target is gone.
        internal bool Advance(float deltaTime)
        {
            if (target == null)
            {
                return true;
            }
            elapsed += deltaTime;
            if (elapsed < delay)
            {
                return false;
            }
            if (!mStarted)
            {
                mStarted = true;
                mStartValue = getter();
            }
            float t = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            float eased = 1f - (1f - t) * (1f - t);
            setter(mStartValue + (endValue - mStartValue) * eased);
            return t >= 1f;
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            Tweener tween = new Tweener
            {
                target = target,
                duration = duration,
                endValue = endValue,
                getter = () => target.anchoredPosition.x,
                setter = x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y)
            };
            DOTweenComponent.Add(tween);
            return tween;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent sInstance;
        private static readonly List<Tween> sTweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (sInstance == null)
            {
                sInstance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            sTweens.Add(tween);
        }

        private void Update()
        {
            sTweens.RemoveAll(t => t.Advance(Time.deltaTime));
        }
    }
}
