// A small working replacement for DOTween, not the real one: it really tweens transforms, run
// each frame of the engine stand-in from an object of its own, as DOTween runs its tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, InOutQuad, OutQuart, OutExpo, OutBack, OutElastic, OutBounce }

    public enum LoopType { Restart, Yoyo }

    /// <summary>Fast turns to the angles; LocalAxisAdd adds them.</summary>
    public enum RotateMode { Fast, LocalAxisAdd }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
        internal readonly Transform target;
        internal bool paused;
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Vector3 value;
        readonly bool relative;
        readonly float duration;
        float delay, elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;
        bool started;
        Vector3 from, to;

        internal Tweener(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 value, float duration, bool relative = false)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.value = value;
            this.duration = duration;
            this.relative = relative;
            TweenRunner.Run(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }

        public Tweener SetDelay(float delay) { this.delay = delay; return this; }

        /// <summary>A count of -1 loops for ever.</summary>
        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

        /// <summary>Runs once, after the last loop.</summary>
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>Moves the tween on; false once it has ended or its object is gone.</summary>
        internal bool Update(float deltaTime)
        {
            if (!GameObject.all.Contains(target.gameObject)) return false;
            if (paused) return true;
            elapsed += deltaTime;
            if (elapsed < delay) return true;
            if (!started)
            {
                // The start value is read when the delay ends.
                started = true;
                from = get();
                to = relative ? from + value : value;
            }
            float time = (elapsed - delay) / duration;
            int loop = (int)time;
            bool done = loops >= 0 && loop >= loops;
            float position = done ? 1 : time - loop;
            if (done) loop = loops - 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) position = 1 - position;
            set(from + (to - from) * Evaluate(ease, position));
            if (done) onComplete?.Invoke();
            return !done;
        }

        // The standard easing curves.
        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutBack:
                    const float c1 = 1.70158f;
                    return 1 + (c1 + 1) * (float)Math.Pow(t - 1, 3) + c1 * (float)Math.Pow(t - 1, 2);
                case Ease.OutElastic:
                    return t <= 0 ? 0 : t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.OutBounce:
                    const float n = 7.5625f, d = 2.75f;
                    if (t < 1 / d) return n * t * t;
                    if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
                    if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
                    return n * (t -= 2.625f / d) * t + 0.984375f;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    // The object of DOTween's own that runs the tweens, kept across scene loads.
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;

        internal static void Run(Tweener tween)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            Tweener.running.Add(tween);
        }

        void Update()
        {
            foreach (Tweener tween in Tweener.running.ToArray())
            {
                bool going = false;
                try { going = tween.Update(Time.deltaTime); }
                catch (Exception e) { Debug.LogException(e); }
                if (!going) Tweener.running.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) => new Tweener(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) => new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>
        /// Here LocalAxisAdd only adds the given angles to the current Euler angles and tweens
        /// toward the sum, unlike DOTween, which rotates about the object's local axes.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode == RotateMode.LocalAxisAdd);

        /// <summary>
        /// This goes through DORotate and tweens eulerAngles, whereas DOTween tweens
        /// localEulerAngles. The Transform here keeps only each object's own angles.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => target.DORotate(endValue, duration, mode);

        /// <summary>Pauses the transform's tweens and returns how many.</summary>
        public static int DOPause(this Transform target)
        {
            List<Tweener> tweens = Tweener.running.FindAll(t => t.target == target);
            tweens.ForEach(t => t.paused = true);
            return tweens.Count;
        }
    }
}
