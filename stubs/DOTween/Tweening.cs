// A small working replacement of DOTween (namespace DG.Tweening), written from the scripts' calls
// alone: linear tweens and sequences that advance with the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public abstract class Tween
    {
        internal double duration;
        double elapsed;
        internal readonly int createdFrame = Time.frameCount;

        /// <summary>Moves to the given time since the tween's start; the first call takes the start values.</summary>
        internal abstract void Goto(double time);

        /// <summary>Advances by one frame's step; true once the tween has ended.</summary>
        internal bool Step(double step)
        {
            elapsed += step;
            Goto(elapsed);
            return elapsed >= duration;
        }
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Action<float>> begin;
        Action<float> apply;

        /// <summary>begin reads the start value when the tween starts and gives the setter for a progress of 0 to 1.</summary>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            TweenRunner.Play(this);
        }

        internal override void Goto(double time)
        {
            if (!target) return;
            apply ??= begin();
            apply(duration <= 0 ? 1 : (float)Math.Min(1, time / duration));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(Tween tween, double at)> items = new List<(Tween, double)>();
        readonly HashSet<Tween> ended = new HashSet<Tween>();
        double lastAppended;

        internal Sequence() => TweenRunner.Play(this);

        /// <summary>Starts the tween when the ones before it have ended.</summary>
        public Sequence Append(Tween t)
        {
            lastAppended = duration;
            return Join(t);
        }

        /// <summary>Starts the tween with the one appended last.</summary>
        public Sequence Join(Tween t)
        {
            TweenRunner.Stop(t);
            items.Add((t, lastAppended));
            duration = Math.Max(duration, lastAppended + t.duration);
            return this;
        }

        internal override void Goto(double time)
        {
            foreach (var (tween, at) in items.Where(i => time >= i.at && !ended.Contains(i.tween)))
            {
                tween.Goto(time - at);
                if (time - at >= tween.duration) ended.Add(tween);
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class TweenSettings
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
    }

    public static class TweenShortcuts
    {
        static Vector3 Mix(Vector3 from, Vector3 to, float p) => p >= 1 ? to : from + (to - from) * p;

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
            new Tweener(t, duration, () => { var from = t.localPosition; return p => t.localPosition = Mix(from, end, p); });

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            new Tweener(t, duration, () => { var from = t.position; return p => t.position = Mix(from, end, p); });

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            new Tweener(t, duration, () => { var from = t.localScale; return p => t.localScale = Mix(from, end, p); });

        public static Tweener DOFade(this Image image, float end, float duration) =>
            new Tweener(image, duration, () => { var from = image.color.a; return p => image.color = WithAlpha(image.color, from, end, p); });

        public static Tweener DOFade(this SpriteRenderer renderer, float end, float duration) =>
            new Tweener(renderer, duration, () => { var from = renderer.color.a; return p => renderer.color = WithAlpha(renderer.color, from, end, p); });

        static Color WithAlpha(Color c, float from, float to, float p)
        {
            c.a = p >= 1 ? to : from + (to - from) * p;
            return c;
        }

        /// <summary>Types the text out over the duration.</summary>
        public static Tweener DOText(this Text text, string end, float duration) =>
            new Tweener(text, duration, () => p => text.text = end.Substring(0, (int)Math.Round(end.Length * p)));
    }

    /// <summary>The hidden, persistent object whose Update advances the playing tweens.</summary>
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tween> playing = new List<Tween>();

        static TweenRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
                    DontDestroyOnLoad(instance);
                }
                return instance;
            }
        }

        internal static void Play(Tween t) => Instance.playing.Add(t);
        internal static void Stop(Tween t) => Instance.playing.Remove(t);

        // A tween plays from the frame after it was made.
        void Update()
        {
            foreach (var t in playing.Where(t => t.createdFrame < Time.frameCount).ToList())
                if (t.Step(Time.deltaTime)) playing.Remove(t);
        }
    }
}
