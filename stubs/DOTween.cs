// Stand-in for DOTween (DG.Tweening): tweens that move a transform along a line or a Catmull-Rom
// path over the engine stand-in's frames, by time or by speed, and call OnComplete once at the end.
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear }
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }
    public delegate void TweenCallback();

    public class Tween
    {
        internal readonly Transform m_Target;
        internal TweenCallback m_OnComplete;
        private readonly Vector3[] m_Points;
        private readonly float[] m_Segments;
        private readonly float m_Duration;
        private float m_Elapsed;
        private bool m_SpeedBased;
        private Ease m_Ease;

        internal Tween(Transform _target, Vector3[] _points, float _duration)
        {
            m_Target = _target;
            m_Points = _points;
            m_Segments = _points.Skip(1).Select((p, i) => (p - _points[i]).magnitude).ToArray();
            m_Duration = _duration;
            DOTween.s_Tweens.Add(this);
        }

        public Tween SetSpeedBased() { m_SpeedBased = true; return this; }
        public Tween SetEase(Ease _ease) { m_Ease = _ease; return this; }
        public Tween OnComplete(TweenCallback _action) { m_OnComplete = _action; return this; }

        /// <summary>
        /// Moves the target along the points; true once it is at the end.
        /// </summary>
        internal bool Step(float _deltaTime)
        {
            float length = m_Segments.Sum(), duration = m_SpeedBased ? length / m_Duration : m_Duration;
            m_Elapsed += _deltaTime;
            float t = duration > 0 ? Math.Min(m_Elapsed / duration, 1f) : 1f;
            float distance = (m_Ease == Ease.Linear ? t : t * (2 - t)) * length;
            int i = 0;
            while (i < m_Segments.Length - 1 && distance > m_Segments[i]) distance -= m_Segments[i++];
            m_Target.position = m_Segments[i] == 0 ? m_Points[i + 1] : Vector3.Lerp(m_Points[i], m_Points[i + 1], distance / m_Segments[i]);
            return t >= 1f;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new();

        /// <summary>
        /// Advances every tween; a tween whose target was destroyed is killed without completing.
        /// </summary>
        internal static void Update(float _deltaTime)
        {
            foreach (Tween tween in s_Tweens.ToList())
            {
                if (tween.m_Target.gameObject.m_Destroyed) s_Tweens.Remove(tween);
                else if (tween.Step(_deltaTime))
                {
                    s_Tweens.Remove(tween);
                    tween.m_OnComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform _target, Vector3 _endValue, float _duration) => new(_target, new[] { _target.position, _endValue }, _duration);

        /// <summary>
        /// A Catmull-Rom curve from the target's position through the path, _resolution samples a segment.
        /// </summary>
        public static Tween DOPath(this Transform _target, Vector3[] _path, float _duration, PathType _pathType, PathMode _pathMode, int _resolution, Color? _gizmoColor)
        {
            Vector3[] p = _path.Prepend(_target.position).ToArray();
            var samples = new List<Vector3> { p[0] };
            for (int i = 0; i < p.Length - 1; i++)
            {
                Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Length - 1)];
                for (int s = 1; s <= _resolution; s++)
                {
                    float t = s / (float)_resolution;
                    samples.Add((p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (t * t) + (p1 * 3f - p0 - p2 * 3f + p3) * (t * t * t)) * 0.5f);
                }
            }
            return new Tween(_target, samples.ToArray(), _duration);
        }
    }
}
