/*
 * Stand-in for Unity's Transform and RectTransform, for a 2D game: a transform turns only about
 * z. World values apply each parent's translation, z rotation and scale in turn.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal float angle;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 localEulerAngles
        {
            // Only z is kept and the getter returns the raw angle, so -90 reads back as -90;
            // Unity's setter applies all three angles and its getter returns values from 0 to 360,
            // which would give 270.
            get { return new Vector3(0f, 0f, angle); }
            set { angle = value.z; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(0f, 0f, angle); }
            set { angle = value.eulerAngles.z; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null)
                {
                    return localScale;
                }
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(localScale.x * p.x, localScale.y * p.y, localScale.z * p.z);
            }
        }

        internal float WorldAngle()
        {
            return parentTransform == null ? angle : angle + parentTransform.WorldAngle();
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + Rotate(new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z), angle);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parentTransform != null)
            {
                point = parentTransform.InverseTransformPoint(point);
            }
            Vector3 p = Rotate(point - localPosition, -angle);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        internal static Vector3 Rotate(Vector3 p, float degrees)
        {
            if (degrees == 0f)
            {
                return p;
            }
            float c = Mathf.Cos(degrees * Mathf.Deg2Rad);
            float s = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(p.x * c - p.y * s, p.x * s + p.y * c, p.z);
        }

        // Keeps the world position, rotation and scale, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            float worldAngle = WorldAngle();
            Vector3 worldScale = lossyScale;
            Attach(newParent);
            if (newParent != null)
            {
                Vector3 p = newParent.lossyScale;
                worldAngle -= newParent.WorldAngle();
                worldScale = new Vector3(Divide(worldScale.x, p.x), Divide(worldScale.y, p.y), Divide(worldScale.z, p.z));
            }
            angle = worldAngle;
            localScale = worldScale;
            position = worldPosition;
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        internal virtual void CopyFrom(Transform source)
        {
            localPosition = source.localPosition;
            localScale = source.localScale;
            angle = source.angle;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;

        internal override void CopyFrom(Transform source)
        {
            base.CopyFrom(source);
            anchoredPosition = ((RectTransform)source).anchoredPosition;
        }
    }
}
