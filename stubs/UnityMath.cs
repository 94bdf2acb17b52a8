// Stand-in for Unity's math types (UnityEngine's Vector2, Vector3 and Quaternion, and
// Unity.Mathematics' float3): the members the scripts call, computed for real with System.Numerics.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float _x, float _y) { x = _x; y = _y; }
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

        public static Vector3 zero => default;
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 down => new(0, -1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public void Normalize() => this = normalized;

        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        public static Vector3 operator -(Vector3 _a) => new(-_a.x, -_a.y, -_a.z);
        public static Vector3 operator *(Vector3 _a, float _d) => new(_a.x * _d, _a.y * _d, _a.z * _d);
        public static Vector3 operator /(Vector3 _a, float _d) => new(_a.x / _d, _a.y / _d, _a.z / _d);

        public static float Dot(Vector3 _a, Vector3 _b) => _a.x * _b.x + _a.y * _b.y + _a.z * _b.z;
        public static Vector3 Cross(Vector3 _a, Vector3 _b) => new(_a.y * _b.z - _a.z * _b.y, _a.z * _b.x - _a.x * _b.z, _a.x * _b.y - _a.y * _b.x);
        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) => _a + (_b - _a) * Math.Clamp(_t, 0f, 1f);
        public static Vector3 ProjectOnPlane(Vector3 _vector, Vector3 _normal)
        {
            float square = Dot(_normal, _normal);
            return square < 1e-12f ? _vector : _vector - _normal * (Dot(_vector, _normal) / square);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unity's Quaternion exposes x, y, z and w as public fields; this stub keeps the value
        /// private, reachable only through the members shown.
        /// </summary>
        private N.Quaternion m_Value;
        private Quaternion(N.Quaternion _value) { m_Value = _value; }

        public static Quaternion identity => new(N.Quaternion.Identity);

        /// <summary>
        /// Degrees; turns about z, then x, then y.
        /// </summary>
        public static Quaternion Euler(float _x, float _y, float _z) => new(N.Quaternion.CreateFromYawPitchRoll(_y * MathF.PI / 180f, _x * MathF.PI / 180f, _z * MathF.PI / 180f));
        public static Quaternion Inverse(Quaternion _rotation) => new(N.Quaternion.Inverse(_rotation.m_Value));
        public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t) => new(N.Quaternion.Slerp(_a.m_Value, _b.m_Value, Math.Clamp(_t, 0f, 1f)));

        /// <summary>
        /// The rotation whose +z looks along _forward and whose +y leans to _upwards.
        /// </summary>
        public static Quaternion LookRotation(Vector3 _forward, Vector3 _upwards)
        {
            Vector3 z = _forward.normalized, x = Vector3.Cross(_upwards, z).normalized, y = Vector3.Cross(z, x);
            return new(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion operator *(Quaternion _a, Quaternion _b) => new(_a.m_Value * _b.m_Value);
        public static Vector3 operator *(Quaternion _rotation, Vector3 _point)
        {
            N.Vector3 v = N.Vector3.Transform(new N.Vector3(_point.x, _point.y, _point.z), _rotation.m_Value);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}

namespace Unity.Mathematics
{
    public struct float3
    {
        public float x, y, z;
        public static implicit operator float3(UnityEngine.Vector3 _v) => new() { x = _v.x, y = _v.y, z = _v.z };
    }
}
