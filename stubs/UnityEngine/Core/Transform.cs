// Plain stand-in for part of Unity's engine, written for this project: Transform and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and scale of an object, and its place in the hierarchy.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal List<Transform> children = new List<Transform>();

        #region Local and world values

        public Vector3 localPosition
        {
            get => GetLocalPosition();
            set => SetLocalPosition(value);
        }

        internal virtual Vector3 GetLocalPosition() => m_LocalPosition;

        internal virtual void SetLocalPosition(Vector3 value) => m_LocalPosition = value;

        public Quaternion localRotation
        {
            get => m_LocalRotation;
            set => m_LocalRotation = value;
        }

        public Vector3 localScale
        {
            get => m_LocalScale;
            set => m_LocalScale = value;
        }

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
            set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        /// <summary>Turns by the Euler angles in local space.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        /// <summary>
        /// Scales are multiplied per axis here and parent rotation is ignored. Unity derives
        /// lossyScale from the world matrix, so results differ under rotated parents with
        /// non-uniform scale.
        /// </summary>
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => m_LocalRotation.eulerAngles;
            set => m_LocalRotation = Quaternion.Euler(value);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        #endregion

        #region Conversions

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(m_LocalRotation) * (p - localPosition), m_LocalScale);
        }

        private static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }

        #endregion

        #region Movement

        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-12f)
            {
                rotation = Quaternion.LookRotation(dir, worldUp);
            }
        }

        #endregion

        #region Hierarchy

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public Transform root => m_Parent == null ? this : m_Parent.root;

        public int childCount => children.Count;

        public void SetParent(Transform p) => SetParent(p, true);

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

        public Transform GetChild(int index) => children[index];

        /// <summary>A child by name, or a path of names ("A/B"); inactive children count.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(child => child.go.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, while Unity moves it among the scene's root
            // objects.
            if (m_Parent == null)
            {
                return;
            }
            List<Transform> list = m_Parent.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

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

        public Vector3 right => rotation * Vector3.right;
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

        public Vector2 anchoredPosition
        {
            get => m_AnchoredPosition;
            set => m_AnchoredPosition = value;
        }

        public Vector2 sizeDelta
        {
            get => m_SizeDelta;
            set => m_SizeDelta = value;
        }

        public Vector2 pivot
        {
            get => m_Pivot;
            set => m_Pivot = value;
        }

        public Vector2 anchorMin
        {
            get => m_AnchorMin;
            set => m_AnchorMin = value;
        }

        public Vector2 anchorMax
        {
            get => m_AnchorMax;
            set => m_AnchorMax = value;
        }

        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta + Vector2.Scale(m_AnchorMax - m_AnchorMin, ParentRect().size);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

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
