// Stand-in for the Unity engine's Transform: parent, children, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        Vector3 localPositionValue = Vector3.zero;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        internal Transform() { }

        internal void SetLocal(Vector3 p, Quaternion r, Vector3 s) { localPositionValue = p; localRotationValue = r; localScaleValue = s; }
        internal void AttachTo(Transform p)
        {
            if (parentValue != null) parentValue.children.RemoveAll(c => ReferenceEquals(c, this));
            parentValue = p;
            if (p != null) p.children.Add(this);
        }

        public Transform parent
        {
            get { return parentValue; }
            set
            {
                if (value == parentValue) return;
                for (Transform t = value; t != null; t = t.parentValue) if (t == this) return;
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                List<GameObject> before = PlayerLoop.ActiveSet(this);
                AttachTo(value);
                position = pos;
                rotation = rot;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScaleValue = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                PlayerLoop.ApplyActivation(this, before);
            }
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, not the
        /// UnityException that Unity throws for a missing child.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.gameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        // ---- local ----
        public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
        public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
        public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

        // ---- world ----
        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Private here, whereas Unity exposes lossyScale publicly.
        /// </summary>
        Vector3 lossyScale { get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); } }
        /// <summary>
        /// Read-only here, unlike Unity, where setting forward turns the transform to face that
        /// direction.
        /// </summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, p);
            return parentValue == null ? w : parentValue.TransformPoint(w);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = parentValue == null ? p : parentValue.InverseTransformPoint(p);
            l = Quaternion.Inverse(localRotationValue) * (l - localPositionValue);
            return new Vector3(Div(l.x, localScaleValue.x), Div(l.y, localScaleValue.y), Div(l.z, localScaleValue.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }
}
