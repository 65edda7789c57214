// Stand-in for the DG.Tweening (DOTween) package: a small working tween runner. Each DO... call
// tweens from the current value to the end value over its duration, stepped every frame by a runner
// object of its own; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear }

    public enum RotateMode { Fast }

    public class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale, done;
        TweenCallback onComplete, onUpdate;

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tween SetEase(Ease e) { ease = e; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { ignoreTimeScale = isIndependentUpdate; return this; }
        public CustomYieldInstruction WaitForCompletion() => new Completion(this);

        /// <summary>Moves the tween by one frame; false once it has ended or its target is gone.</summary>
        internal bool Step()
        {
            if (!target)
                return false;
            elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = elapsed >= duration - 1e-4f ? 1 : elapsed / duration;
            apply(ease == Ease.Linear ? t : t * (2 - t));
            onUpdate?.Invoke();
            if (t < 1)
                return true;
            done = true;
            onComplete?.Invoke();
            return false;
        }

        class Completion : CustomYieldInstruction
        {
            readonly Tween tween;
            public Completion(Tween tween) { this.tween = tween; }
            public override bool keepWaiting => !tween.done && (bool)tween.target;
        }
    }

    /// <summary>The runner object: steps every live tween in its Update.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent runner;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Object target, float duration, Action<float> apply)
        {
            if (!runner)
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            var tween = new Tween { target = target, duration = duration, apply = apply };
            runner.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                bool alive;
                try
                {
                    alive = tween.Step();
                }
                catch (Exception e)
                {
                    // As the package does, an error in a callback is logged and kills only its tween.
                    Debug.LogError(e);
                    alive = false;
                }
                if (!alive)
                    tweens.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tween To(Object target, float duration, Vector3 from, Vector3 to, Action<Vector3> set) =>
            DOTweenComponent.Add(target, duration, t => set(t >= 1 ? to : Vector3.Lerp(from, to, t)));

        static Tween Turn(Object target, float duration, Quaternion from, Quaternion to, Action<Quaternion> set) =>
            DOTweenComponent.Add(target, duration, t => set(t >= 1 ? to : Quaternion.Slerp(from, to, t)));

        public static Tween DOMove(this Transform t, Vector3 end, float duration) =>
            To(t, duration, t.position, end, v => t.position = v);

        public static Tween DOMoveY(this Transform t, float end, float duration) =>
            To(t, duration, t.position, new Vector3(t.position.x, end, t.position.z), v => t.position = new Vector3(t.position.x, v.y, t.position.z));

        public static Tween DOLocalMoveX(this Transform t, float end, float duration) =>
            To(t, duration, t.localPosition, new Vector3(end, 0, 0), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z));

        public static Tween DOLocalMoveY(this Transform t, float end, float duration) =>
            To(t, duration, t.localPosition, new Vector3(0, end, 0), v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z));

        public static Tween DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            Turn(t, duration, t.rotation, Quaternion.Euler(end), q => t.rotation = q);

        public static Tween DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            Turn(t, duration, t.localRotation, Quaternion.Euler(end), q => t.localRotation = q);

        public static Tween DOScale(this Transform t, Vector3 end, float duration) =>
            To(t, duration, t.localScale, end, v => t.localScale = v);

        public static Tween DOScale(this Transform t, float end, float duration) => t.DOScale(Vector3.one * end, duration);

        public static Tween DOScaleX(this Transform t, float end, float duration) =>
            To(t, duration, t.localScale, new Vector3(end, 0, 0), v => t.localScale = new Vector3(v.x, t.localScale.y, t.localScale.z));

        public static Tween DOScaleY(this Transform t, float end, float duration) =>
            To(t, duration, t.localScale, new Vector3(0, end, 0), v => t.localScale = new Vector3(t.localScale.x, v.y, t.localScale.z));

        public static Tween DOScaleZ(this Transform t, float end, float duration) =>
            To(t, duration, t.localScale, new Vector3(0, 0, end), v => t.localScale = new Vector3(t.localScale.x, t.localScale.y, v.z));

        /// <summary>Shakes the local rotation by up to strength degrees, dying out and ending where it began.</summary>
        public static Tween DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness)
        {
            Quaternion start = t.localRotation;
            var random = new Random();
            return DOTweenComponent.Add(t, duration, k =>
            {
                float s = strength * (1 - k);
                t.localRotation = start * Quaternion.Euler(s * (float)(random.NextDouble() * 2 - 1), s * (float)(random.NextDouble() * 2 - 1), s * (float)(random.NextDouble() * 2 - 1));
            });
        }

        public static Tween DOAnchorPos(this RectTransform t, Vector2 end, float duration) =>
            To(t, duration, t.anchoredPosition, end, v => t.anchoredPosition = v);

        public static Tween DOColor(this Material m, Color end, float duration)
        {
            Color from = m.color;
            return DOTweenComponent.Add(m, duration, k => m.color = k >= 1 ? end : Color.Lerp(from, end, k));
        }

        public static Tween DOFillAmount(this Image image, float end, float duration)
        {
            float from = image.fillAmount;
            return DOTweenComponent.Add(image, duration, k => image.fillAmount = k >= 1 ? end : from + (end - from) * k);
        }
    }
}
