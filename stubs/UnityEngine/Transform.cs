// Stand-in for the engine's Transform and RectTransform: a parent/child tree holding local poses,
// with world poses worked out through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Quaternion rot = Quaternion.identity;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Quaternion localRotation { get => rot; set => rot = value.Normalized(); }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>
        /// World scale is not kept when worldPositionStays is true, unlike Unity, which keeps it as
        /// closely as it can.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            parentTransform?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = r;
            }
        }

        Vector3 ParentScale => parentTransform is null ? Vector3.one : parentTransform.lossyScale;
        internal Vector3 lossyScale => Vector3.Scale(ParentScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(ParentScale, localPosition);
            set
            {
                if (parentTransform is null) { localPosition = value; return; }
                Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                Vector3 s = ParentScale;
                localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? rot : parentTransform.rotation * rot;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value.Normalized();
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => rot.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children with exactly that name match; unlike Unity, a slash-separated path
        /// is not followed.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);

        /// <summary>Moves by the vector in this object's own space.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = rot * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
