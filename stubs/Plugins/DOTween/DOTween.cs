// Stand-in for DOTween (DG.Tweening): tweens of floats, ints, vectors and rotations with the settings and controls the
// game uses. They advance by Time.deltaTime each frame, driven by a hidden MonoBehaviour made on first use, and call
// their OnPlay/OnUpdate/OnStepComplete/OnComplete callbacks as DOTween does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();

    /// <summary>
    /// Only five of DOTween's eases exist here.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutQuad,
        InOutQuint,
        InOutBack,
    }

    /// <summary>
    /// No Yoyo, which DOTween offers besides Restart and Incremental.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Incremental,
    }

    /// <summary>
    /// DOTween also has FastBeyond360, WorldAxisAdd and LocalAxisAdd; here only Fast exists, and
    /// DORotate and DOLocalRotate ignore their mode argument.
    /// </summary>
    public enum RotateMode
    {
        Fast,
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal int completedLoops;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool startupDone;
        internal bool playedOnce;
        internal TweenCallback onPlay;
        internal TweenCallback onUpdate;
        internal TweenCallback onStepComplete;
        internal TweenCallback onComplete;

        /// <summary>读取起始值</summary>
        internal abstract void Startup();

        /// <summary>按缓动后的进度写入目标</summary>
        internal abstract void Apply(float t);

        /// <summary>Incremental 循环：下一圈从终点继续同样的变化量</summary>
        internal abstract void NextIncrement();

        internal void EnsureStartup()
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
        }

        /// <summary>回到起点（不改变播放状态）</summary>
        internal void Rewind()
        {
            EnsureStartup();
            elapsed = 0f;
            completedLoops = 0;
            isComplete = false;
            Apply(0f);
        }

        internal void Step(float dt)
        {
            EnsureStartup();
            if (!playedOnce)
            {
                playedOnce = true;
                if (onPlay != null) onPlay();
                if (!active || !isPlaying)
                {
                    return;
                }
            }
            elapsed += dt;
            if (duration > 0f && elapsed < duration)
            {
                Apply(Evaluate(ease, elapsed / duration));
                if (onUpdate != null) onUpdate();
                return;
            }
            ++completedLoops;
            bool finished = loops >= 0 && completedLoops >= loops;
            if (finished)
            {
                elapsed = duration;
                isComplete = true;
                isPlaying = false;
                Apply(1f);
            }
            else
            {
                elapsed = duration > 0f ? Mathf.Max(0f, elapsed - duration) : 0f;
                if (loopType == LoopType.Incremental)
                {
                    NextIncrement();
                }
                Apply(Evaluate(ease, duration > 0f ? elapsed / duration : 0f));
            }
            if (onUpdate != null) onUpdate();
            if (onStepComplete != null) onStepComplete();
            if (finished)
            {
                if (onComplete != null) onComplete();
                if (autoKill) DOTween.Remove(this);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -0.5f * ((2f * t - 1f) * (2f * t - 3f) - 1f);
                case Ease.InOutQuint:
                    if (t < 0.5f) return 16f * t * t * t * t * t;
                    t -= 1f;
                    return 1f + 16f * t * t * t * t * t;
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                default:
                    return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>改起始值并回到起点（不暂停）</summary>
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);

        /// <summary>改终点值并回到起点（不暂停）</summary>
        public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1f);
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> fixEnd;
        private T startValue;
        private T endValue;
        private T givenEndValue;
        private bool hasManualStart;

        /// <param name="fixEnd">可选：由起点修正终点（旋转走最短路径）</param>
        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> fixEnd = null)
        {
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.fixEnd = fixEnd;
            this.duration = duration;
            this.endValue = endValue;
            givenEndValue = endValue;
        }

        internal override void Startup()
        {
            if (!hasManualStart)
            {
                startValue = getter();
            }
            endValue = fixEnd != null ? fixEnd(startValue, givenEndValue) : givenEndValue;
        }

        internal override void Apply(float t)
        {
            setter(lerp(startValue, endValue, t));
        }

        internal override void NextIncrement()
        {
            T next = lerp(startValue, endValue, 2f);
            startValue = endValue;
            endValue = next;
        }

        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            if (!active) return this;
            startValue = (T)newStartValue;
            hasManualStart = true;
            if (newDuration > 0f) duration = newDuration;
            if (startupDone)
            {
                endValue = fixEnd != null ? fixEnd(startValue, givenEndValue) : givenEndValue;
            }
            Rewind();
            return this;
        }

        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1f)
        {
            if (!active) return this;
            givenEndValue = (T)newEndValue;
            if (newDuration > 0f) duration = newDuration;
            if (startupDone)
            {
                endValue = fixEnd != null ? fixEnd(startValue, givenEndValue) : givenEndValue;
            }
            Rewind();
            return this;
        }
    }

    /// <summary>
    /// 每帧推进所有活动中的补间
    /// </summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// Always steps by scaled Time.deltaTime in Update. DOTween can instead use unscaled time
        /// or other update loops through SetUpdate, which this stub lacks.
        /// </summary>
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }

        /// <summary>驱动物体被销毁（场景全部清空）时，补间随之结束</summary>
        private void OnDestroy()
        {
            DOTween.Clear();
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Driver;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => Mathf.RoundToInt(a + (b - a) * t)));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped));
        }

        /// <summary>旋转补间：终点是欧拉角，走最短路径</summary>
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(() => getter().eulerAngles, v => setter(Quaternion.Euler(v)), endValue, duration,
                Vector3.LerpUnclamped, ShortestEuler));
        }

        /// <summary>
        /// Internal here, while DOTween's Vector2 To overload is public.
        /// </summary>
        internal static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        private static Vector3 ShortestEuler(Vector3 start, Vector3 end)
        {
            Vector3 change = new Vector3(WrapAngle(end.x - start.x), WrapAngle(end.y - start.y), WrapAngle(end.z - start.z));
            return start + change;
        }

        private static float WrapAngle(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            else if (a < -180f) a += 360f;
            return a;
        }

        private static Tweener Add(Tweener t)
        {
            if (s_Driver == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            t.active = false;
            t.isPlaying = false;
            s_Tweens.Remove(t);
        }

        internal static void Clear()
        {
            foreach (var t in s_Tweens.ToArray())
            {
                Remove(t);
            }
        }

        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (var t in s_Tweens.ToArray())
            {
                if (t.target == target)
                {
                    t.Kill(complete);
                    ++count;
                }
            }
            return count;
        }

        internal static void Step(float dt)
        {
            foreach (var t in s_Tweens.ToArray())
            {
                if (t.active && t.isPlaying)
                {
                    t.Step(dt);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onPlay = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isPlaying && !t.isComplete)
            {
                t.isPlaying = true;
                if (t.playedOnce && t.onPlay != null) t.onPlay();
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t.active)
            {
                t.isPlaying = false;
            }
            return t;
        }

        /// <summary>从头重播</summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            // includeDelay is ignored because this stub has no delays, which DOTween supports
            // through SetDelay.
            if (!t.active)
            {
                return;
            }
            bool wasPaused = !t.isPlaying;
            t.Rewind();
            t.isPlaying = true;
            if (wasPaused && t.playedOnce && t.onPlay != null) t.onPlay();
        }

        /// <summary>结束补间；complete 为 true 时先跳到终点并调用 OnComplete</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            // Unlike DOTween, this stub has no OnKill callback to fire when a tween is killed.
            if (!t.active)
            {
                return;
            }
            if (complete && !t.isComplete)
            {
                t.EnsureStartup();
                t.isComplete = true;
                t.Apply(1f);
                if (t.onComplete != null) t.onComplete();
            }
            DOTween.Remove(t);
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.isPlaying;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Target(DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration), target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration), target);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(DOTween.To(() => target.rotation, q => target.rotation = q, endValue, duration), target);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(DOTween.To(() => target.localRotation, q => target.localRotation = q, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Target(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
        }

        public static Tweener DOOffset(this Material target, Vector2 endValue, float duration)
        {
            return Target(DOTween.To(() => target.mainTextureOffset, v => target.mainTextureOffset = v, endValue, duration), target);
        }

        /// <summary>结束以该组件为目标的所有补间</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }

        private static Tweener Target(Tweener t, object target)
        {
            t.target = target;
            return t;
        }
    }
}
