// Stand-in for UnityEngine.Transform and RectTransform (engine): hierarchy, paths, positions (parent offsets added).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parent0;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parent0; } set { SetParent(value, true); } }
        public Transform root { get { return parent0 == null ? this : parent0.root; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parent0 == null ? localPosition : parent0.position + localPosition; }
            set { localPosition = parent0 == null ? value : value - parent0.position; }
        }
        public Quaternion rotation
        {
            get { return parent0 == null ? localRotation : parent0.rotation * localRotation; }
            set { localRotation = parent0 == null ? value : Quaternion.Inverse(parent0.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parent0 == null ? localScale : Vector3.Scale(parent0.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parent0 != null) parent0.children.Remove(this);
            parent0 = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            go.Wake();
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public int GetSiblingIndex() { return parent0 == null ? 0 : parent0.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parent0 == null) return;
            parent0.children.Remove(this);
            parent0.children.Insert(Mathf.Clamp(index, 0, parent0.children.Count), this);
        }

        public void Translate(Vector3 v) { Translate(v, Space.Self); }
        public void Translate(Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        // the object gets a RectTransform in place of this one (AddComponent<RectTransform>)
        internal RectTransform ToRect()
        {
            var r = new RectTransform { go = go, awoken = true, parent0 = parent0, children = children, localPosition = localPosition, localRotation = localRotation, localScale = localScale };
            if (parent0 != null) parent0.children[parent0.children.IndexOf(this)] = r;
            foreach (Transform c in children) c.parent0 = r;
            go.components[go.components.IndexOf(this)] = r;
            destroyed = true;
            return r;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }
}
