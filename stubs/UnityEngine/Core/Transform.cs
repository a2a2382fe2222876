// Plain stand-in for part of Unity's engine, written for this project: Transform and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Which axes Rotate and Translate use.</summary>
    public enum Space
    {
        /// <summary>World axes.</summary>
        World = 0,
        /// <summary>The object's own axes.</summary>
        Self = 1
    }

    /// <summary>Position, rotation and scale of an object, and its place in the hierarchy.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal List<Transform> children = new List<Transform>();

        #region Local and world values

        /// <summary>Position relative to the parent.</summary>
        public Vector3 localPosition
        {
            get { return GetLocalPosition(); }
            set { SetLocalPosition(value); }
        }

        internal virtual Vector3 GetLocalPosition()
        {
            return m_LocalPosition;
        }

        internal virtual void SetLocalPosition(Vector3 value)
        {
            m_LocalPosition = value;
        }

        /// <summary>Rotation relative to the parent.</summary>
        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        /// <summary>Scale relative to the parent.</summary>
        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        /// <summary>World position.</summary>
        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        /// <summary>World rotation.</summary>
        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        /// <summary>World scale (product of the scales up the hierarchy).</summary>
        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        /// <summary>World rotation as Euler angles in degrees.</summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>Local rotation as Euler angles in degrees.</summary>
        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        /// <summary>The object's blue axis in world space.</summary>
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        /// <summary>The object's red axis in world space.</summary>
        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        /// <summary>The object's green axis in world space.</summary>
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        /// <summary>Local space to world space.</summary>
        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPosition, m_LocalRotation, m_LocalScale);
                return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
            }
        }

        /// <summary>World space to local space.</summary>
        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        /// <summary>Sets world position and rotation.</summary>
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        #endregion

        #region Conversions

        /// <summary>A local point in world space.</summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        /// <summary>A local point in world space.</summary>
        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(new Vector3(x, y, z));
        }

        /// <summary>A world point in local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(m_LocalRotation) * (p - localPosition), m_LocalScale);
        }

        /// <summary>A local direction in world space (rotation only).</summary>
        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        /// <summary>A world direction in local space (rotation only).</summary>
        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        /// <summary>A local vector in world space (rotation and scale).</summary>
        public Vector3 TransformVector(Vector3 vector)
        {
            Vector3 v = m_LocalRotation * Vector3.Scale(m_LocalScale, vector);
            return m_Parent == null ? v : m_Parent.TransformVector(v);
        }

        /// <summary>A world vector in local space (rotation and scale).</summary>
        public Vector3 InverseTransformVector(Vector3 vector)
        {
            Vector3 v = m_Parent == null ? vector : m_Parent.InverseTransformVector(vector);
            return Divide(Quaternion.Inverse(m_LocalRotation) * v, m_LocalScale);
        }

        private static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }

        #endregion

        #region Movement

        /// <summary>Turns the forward axis toward the target.</summary>
        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        /// <summary>Turns the forward axis toward the target with the given up hint.</summary>
        public void LookAt(Transform target, Vector3 worldUp)
        {
            LookAt(target.position, worldUp);
        }

        /// <summary>Turns the forward axis toward a world point.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        /// <summary>Turns the forward axis toward a world point with the given up hint.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f)
            {
                rotation = Quaternion.LookRotation(dir, worldUp);
            }
        }

        /// <summary>Rotates by Euler angles (degrees) around its own or the world axes.</summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                m_LocalRotation = m_LocalRotation * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        /// <summary>Rotates by Euler angles (degrees).</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }

        /// <summary>Rotates by angle degrees around an axis.</summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self)
            {
                m_LocalRotation = m_LocalRotation * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        /// <summary>Moves along its own (Self) or the world axes.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        }

        /// <summary>Moves along its own axes.</summary>
        public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            Translate(new Vector3(x, y, z), relativeTo);
        }

        #endregion

        #region Hierarchy

        /// <summary>The parent (setting it keeps the world position, like SetParent(p, true)).</summary>
        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        /// <summary>The top of the hierarchy.</summary>
        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        /// <summary>Number of direct children.</summary>
        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>Sets the parent keeping the world position, rotation and scale.</summary>
        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>Sets the parent; worldPositionStays keeps the world values, else the local ones are kept.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent))
            {
                return;
            }
            for (Transform t = p; t != null; t = t.m_Parent)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make an object a child of itself.");
                    return;
                }
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            if (!ReferenceEquals(m_Parent, null))
            {
                m_Parent.children.Remove(this);
            }
            m_Parent = p;
            if (p != null)
            {
                p.children.Add(this);
                Engine.MoveToScene(go, p.go.sceneData);
            }
            if (worldPositionStays)
            {
                rotation = wr;
                m_LocalScale = p == null ? ws : Divide(ws, p.lossyScale);
                position = wp;
            }
            Engine.RefreshHierarchy(go);
        }

        /// <summary>The child at that index.</summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A child by name, or a path of names ("A/B"); inactive children count.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in t.children)
                {
                    if (child.go.name == part)
                    {
                        found = child;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                t = found;
            }
            return t;
        }

        /// <summary>Index among the parent's children.</summary>
        public int GetSiblingIndex()
        {
            return m_Parent == null ? RootSiblings().IndexOf(this) : m_Parent.children.IndexOf(this);
        }

        /// <summary>Moves to that index among the parent's children.</summary>
        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
            {
                return;
            }
            List<Transform> list = m_Parent.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        /// <summary>Moves to the first place among its siblings.</summary>
        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        /// <summary>Moves to the last place among its siblings.</summary>
        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        /// <summary>Whether this is the given transform or below it.</summary>
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
            {
                if (t == p)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Unparents every child (keeping world values).</summary>
        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
            {
                child.SetParent(null, true);
            }
        }

        /// <summary>Iterates the direct children.</summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        private List<Transform> RootSiblings()
        {
            List<Transform> list = new List<Transform>();
            foreach (GameObject g in Engine.Objects)
            {
                if (!g.dead && g.sceneData == go.sceneData && g.transform.m_Parent == null)
                {
                    list.Add(g.transform);
                }
            }
            return list;
        }

        /// <summary>Copies the local values of another transform (Instantiate).</summary>
        internal virtual void CopyLocal(Transform source)
        {
            m_LocalPosition = source.localPosition;
            m_LocalRotation = source.m_LocalRotation;
            m_LocalScale = source.m_LocalScale;
        }

        /// <summary>Puts another transform in this one's place (AddComponent&lt;RectTransform&gt;).</summary>
        internal void ReplaceWith(Transform other)
        {
            other.go = go;
            other.m_LocalRotation = m_LocalRotation;
            other.m_LocalScale = m_LocalScale;
            other.m_Parent = m_Parent;
            other.localPosition = localPosition;
            other.children = children;
            foreach (Transform child in children)
            {
                child.m_Parent = other;
            }
            if (m_Parent != null)
            {
                m_Parent.children[m_Parent.children.IndexOf(this)] = other;
            }
            go.components[0] = other;
            children = new List<Transform>();
            m_Parent = null;
            dead = true;
        }

        #endregion
    }

    /// <summary>A UI transform: a rectangle placed by anchors, pivot and size inside its parent's rectangle.</summary>
    public sealed class RectTransform : Transform
    {
        private Vector2 m_AnchoredPosition;
        private float m_Z;
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);

        /// <summary>Pivot position relative to the anchors' reference point.</summary>
        public Vector2 anchoredPosition
        {
            get { return m_AnchoredPosition; }
            set { m_AnchoredPosition = value; }
        }

        /// <summary>anchoredPosition with the local z.</summary>
        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_Z); }
            set
            {
                m_AnchoredPosition = new Vector2(value.x, value.y);
                m_Z = value.z;
            }
        }

        /// <summary>Size beyond the distance between the anchors.</summary>
        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        /// <summary>Normalized point of the rectangle that sits at the position.</summary>
        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        /// <summary>Normalized lower-left anchor in the parent's rectangle.</summary>
        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        /// <summary>Normalized upper-right anchor in the parent's rectangle.</summary>
        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        /// <summary>The rectangle in local space (the pivot is at the origin).</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentRect().size);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        /// <summary>Corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        /// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++)
            {
                fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
            }
        }

        private Rect ParentRect()
        {
            RectTransform p = m_Parent as RectTransform;
            return p == null ? new Rect(0f, 0f, 0f, 0f) : p.rect;
        }

        // The local position follows from the anchors: reference point inside the parent's rect + anchoredPosition.
        private Vector2 AnchorReference()
        {
            Rect pr = ParentRect();
            Vector2 a = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
            return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
        }

        internal override Vector3 GetLocalPosition()
        {
            Vector2 r = AnchorReference();
            return new Vector3(r.x + m_AnchoredPosition.x, r.y + m_AnchoredPosition.y, m_Z);
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            Vector2 r = AnchorReference();
            m_AnchoredPosition = new Vector2(value.x - r.x, value.y - r.y);
            m_Z = value.z;
        }

        internal override void CopyLocal(Transform source)
        {
            base.CopyLocal(source);
            RectTransform s = source as RectTransform;
            if (s != null)
            {
                m_AnchoredPosition = s.m_AnchoredPosition;
                m_Z = s.m_Z;
                m_SizeDelta = s.m_SizeDelta;
                m_Pivot = s.m_Pivot;
                m_AnchorMin = s.m_AnchorMin;
                m_AnchorMax = s.m_AnchorMax;
            }
        }
    }
}
