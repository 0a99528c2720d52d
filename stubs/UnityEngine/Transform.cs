// Stand-in for Unity's Transform: a parent/child hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTr;
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        internal Transform root { get { return parentTr == null ? this : parentTr.root; } }

        public Transform parent
        {
            get { return parentTr; }
            set { SetParent(value); }
        }

        // Keeps the world position, rotation and scale, as Unity does.
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scl = lossyScale;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScl = new Vector3(Div(scl.x, ps.x), Div(scl.y, ps.y), Div(scl.z, ps.z));
        }

        internal void parentSet(Transform p)
        {
            parentTr = p;
            p.children.Add(this);
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Rotate(localRot, Vector3.Scale(localScl, p)) + localPos;
            return parentTr == null ? local : parentTr.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTr == null ? p : parentTr.InverseTransformPoint(p);
            Vector3 v = Quaternion.Rotate(Quaternion.Inverse(localRot), inParent - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
            set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
            set { localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); }
        }

        public Vector3 forward { get { return Quaternion.Rotate(rotation, Vector3.forwardAxis); } }
        public Vector3 right { get { return Quaternion.Rotate(rotation, Vector3.right); } }
        public Vector3 up { get { return Quaternion.Rotate(rotation, Vector3.up); } }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }

    /// <summary>
    /// This has none of Unity's RectTransform members (anchors, pivot, size). It places objects as
    /// a plain Transform does.
    /// </summary>
    public sealed class RectTransform : Transform { }
}
