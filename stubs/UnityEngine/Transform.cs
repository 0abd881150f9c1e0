// Stand-in for the Unity engine: Transform. Position, turn about z and scale compose through the
// hierarchy; children keep the order in which they were added.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        // Keeps the world position, turn and scale.
        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 p = newParent != null ? newParent.lossyScale : Vector3.one;
                localScale = new Vector3(scale.x / p.x, scale.y / p.y, scale.z / p.z);
            }
        }

        public Vector3 position
        {
            get { return parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { angle = localRotation.angle + (parentTransform != null ? parentTransform.rotation.angle : 0f) }; }
            set { localRotation.angle = value.angle - (parentTransform != null ? parentTransform.rotation.angle : 0f); }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parentTransform != null ? parentTransform.lossyScale : Vector3.one;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation.Turn(new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z));
            return parentTransform != null ? parentTransform.TransformPoint(p) : p;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform != null ? parentTransform.InverseTransformPoint(point) : point;
            p = new Quaternion { angle = -localRotation.angle }.Turn(p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        /// <summary>
        /// Only zAngle is applied and xAngle and yAngle are ignored, whereas Unity turns about all
        /// three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation.angle += zAngle; }

        public void Translate(float x, float y, float z) { position = position + rotation.Turn(new Vector3(x, y, z)); }

        /// <summary>
        /// Only a direct child whose name matches exactly is found, the first in the order children
        /// were added; Unity's Find also accepts a path of names separated by slashes and follows
        /// it down the hierarchy.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform child in children)
                if (child.name == n)
                    return child;
            return null;
        }

        public Transform GetChild(int index) { return children[index]; }

        public int childCount { get { return children.Count; } }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }
}
