// Stand-in for the Unity engine's Transform and RectTransform: parent and children, Find by path,
// local and world position, rotation and scale. A placeholder's Find adds the child it lacks
// (not one that has a view file: the code loads that prefab).
// Not Unity: just enough to run the project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_Parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform other)
        {
            owner = other.owner;
            m_Parent = other.m_Parent;
            children.AddRange(other.children);
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
            if (m_Parent != null)
                m_Parent.children[m_Parent.children.IndexOf(other)] = this;
            foreach (Transform c in children)
                c.m_Parent = this;
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool wasActive = owner.activeInHierarchy;
            if (m_Parent != null)
                m_Parent.children.Remove(this);
            else
                Engine.RemoveRoot(owner);
            m_Parent = p;
            if (p != null)
                p.children.Add(this);
            else if (!owner.isAsset)
                Engine.AddRoot(owner);
            // Only world position and rotation are kept here. Unity also adjusts localScale to
            // keep world scale when worldPositionStays is true; this stub leaves localScale
            // unchanged.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.ActiveChanged(owner, wasActive);
        }

        internal void DetachForDestroy()
        {
            if (m_Parent != null)
                m_Parent.children.Remove(this);
            m_Parent = null;
        }

        public void SetAsLastSibling()
        {
            if (m_Parent == null)
                return;
            m_Parent.children.Remove(this);
            m_Parent.children.Add(this);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    if (!owner.placeholder || Assets.HasView(part))
                        return null;
                    next = Engine.NewPlaceholder(part, owner.isAsset).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRotation) * (v - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f)
                rotation = Quaternion.LookRotation(dir);
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// These three are plain fields in this stub. Setting them moves nothing and changes no
        /// size, unlike Unity, where setting anchoredPosition or sizeDelta changes the transform's
        /// layout.
        /// </summary>
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 offsetMin;
    }
}
