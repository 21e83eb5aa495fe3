// Small working replacement for the DOTween tween engine (DG.Tweening, not served by any registry):
// the tweens that the scripts start, advanced by the engine stand-in once a frame after Update.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float elapsed;
        bool unscaled;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        /// <summary>
        /// begin reads the start value at the first update and gives the setter for a progress.
        /// </summary>
        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            running.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>
        /// true: runs on unscaled time, also while timeScale is 0.
        /// </summary>
        public Tween SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        internal static void Kill(UnityEngine.Object target) => running.RemoveAll(t => t.target == target);

        /// <summary>
        /// Tweens started during this call, from OnComplete, first move on the next frame.
        /// </summary>
        internal static void UpdateAll()
        {
            foreach (Tween t in running.ToArray())
            {
                if (!running.Contains(t))
                    continue;
                if (!t.target)
                {
                    running.Remove(t);
                    continue;
                }
                if (t.apply == null)
                    t.apply = t.begin();
                t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                float p = t.duration <= 0f ? 1f : Mathf.Clamp01(t.elapsed / t.duration);
                t.apply(t.ease == Ease.Linear ? p : p * (2f - p));
                if (p < 1f)
                    continue;
                running.Remove(t);
                try
                {
                    t.onComplete?.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform t, float endValue, float duration) => new Tween(t, duration, () =>
        {
            Vector3 start = t.localScale;
            return p => t.localScale = Vector3.Lerp(start, new Vector3(endValue, endValue, endValue), p);
        });

        public static Tween DOMove(this Transform t, Vector3 endValue, float duration) => new Tween(t, duration, () =>
        {
            Vector3 start = t.position;
            return p => t.position = Vector3.Lerp(start, endValue, p);
        });

        /// <summary>
        /// Only local y, so a movement on x goes on beside it.
        /// </summary>
        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration) => new Tween(t, duration, () =>
        {
            float start = t.localPosition.y;
            return p => t.localPosition = new Vector3(t.localPosition.x, Mathf.Lerp(start, endValue, p), t.localPosition.z);
        });

        public static Tween DORotate(this Transform t, Vector3 endValue, float duration) => new Tween(t, duration, () =>
        {
            Vector3 start = t.eulerAngles;
            // Each Euler angle is lerped on its own, so a turn from 350 to 10 degrees goes 340
            // degrees back through 180. DOTween's default rotate mode takes the short 20-degree
            // way.
            return p => t.eulerAngles = Vector3.Lerp(start, endValue, p);
        });

        /// <summary>
        /// Stops the transform's tweens without completing them.
        /// </summary>
        public static void DOKill(this Transform t) => Tween.Kill(t);

        public static Tween DOColor(this SpriteRenderer r, Color endValue, float duration) => new Tween(r, duration, () =>
        {
            Color start = r.color;
            return p => r.color = Lerp(start, endValue, p);
        });

        public static Tween DOColor(this Image i, Color endValue, float duration) => new Tween(i, duration, () =>
        {
            Color start = i.color;
            return p => i.color = Lerp(start, endValue, p);
        });

        public static Tween DOFade(this SpriteRenderer r, float endValue, float duration) => new Tween(r, duration, () =>
        {
            float start = r.color.a;
            return p => r.color = new Color(r.color.r, r.color.g, r.color.b, Mathf.Lerp(start, endValue, p));
        });

        public static Tween DOFade(this Text t, float endValue, float duration) => new Tween(t, duration, () =>
        {
            float start = t.color.a;
            return p => t.color = new Color(t.color.r, t.color.g, t.color.b, Mathf.Lerp(start, endValue, p));
        });

        public static Tween DOFillAmount(this Image i, float endValue, float duration) => new Tween(i, duration, () =>
        {
            float start = i.fillAmount;
            return p => i.fillAmount = Mathf.Lerp(start, endValue, p);
        });

        static Color Lerp(Color a, Color b, float p) =>
            new Color(Mathf.Lerp(a.r, b.r, p), Mathf.Lerp(a.g, b.g, p), Mathf.Lerp(a.b, b.b, p), Mathf.Lerp(a.a, b.a, p));
    }
}
