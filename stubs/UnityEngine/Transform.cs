// Stand-in for the Unity engine (not Unity's code): Transform, vectors, rotations and colours.
// Plain: positions are world positions and children move with their parent; a rotation is kept
// as Euler angles in degrees and does not carry over to children.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        Vector3 _position;
        internal Transform parent_;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation;

        public Vector3 position {
            get { return _position; }
            set { Shift(value - _position); }
        }

        void Shift(Vector3 by) {
            _position += by;
            foreach (var child in children) {
                child.Shift(by);
            }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Transform parent { get { return parent_; } }

        /// <summary>Keeps the world position, as in Unity.</summary>
        public void SetParent(Transform p) {
            if (parent_ is null) {
                Engine.RemoveRoot(gameObject);
            }
            else {
                parent_.children.Remove(this);
            }
            parent_ = p;
            p.children.Add(this);
            Engine.Refresh(gameObject);
        }

        public Transform root { get { return parent_ is null ? this : parent_.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void LookAt(Vector3 target) {
            var d = target - _position;
            var yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI;
            var pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
            rotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
        }

        public void Rotate(float x, float y, float z) {
            var e = rotation.eulerAngles;
            rotation = Quaternion.Euler(e.x + x, e.y + y, e.z + z);
        }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 MoveTowards(Vector3 from, Vector3 to, float step) {
            var d = to - from;
            return d.magnitude <= step ? to : from + d.normalized * step;
        }
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public struct Quaternion {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(float x, float y, float z) {
            return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }
        static float Wrap(float a) { return ((a % 360) + 360) % 360; }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }
}
