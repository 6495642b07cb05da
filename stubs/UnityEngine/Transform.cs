// Stand-in for the game engine (UnityEngine): Transform, RectTransform and Rect.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform ParentTransform;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return ParentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount => Children.Count;
        public void SetParent(Transform p) => SetParent(p, true);

        // Keeps the world position and rotation unless worldPositionStays is false.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, ParentTransform))
                return;
            var worldPosition = position;
            var worldRotation = rotation;
            if (ParentTransform != null)
                ParentTransform.Children.Remove(this);
            ParentTransform = p;
            if (p != null)
                p.Children.Add(this);
            // Only world position and rotation are kept, and localScale stays as it was, unlike
            // Unity, which also adjusts the local scale so the world scale is unchanged.
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            gameObject.RefreshHierarchy();
        }

        public Vector3 position
        {
            get { return ParentTransform == null ? localPosition : ParentTransform.TransformPoint(localPosition); }
            set { localPosition = ParentTransform == null ? value : ParentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ParentTransform == null ? localRotation : ParentTransform.rotation * localRotation; }
            set { localRotation = ParentTransform == null ? value : Quaternion.Inverse(ParentTransform.rotation) * value; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            var local = localRotation * Vector3.Scale(localScale, point) + localPosition;
            return ParentTransform == null ? local : ParentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = ParentTransform == null ? point : ParentTransform.InverseTransformPoint(point);
            var unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
            return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
        }

        private static float Divide(float value, float scale) => scale == 0f ? 0f : value / scale;

        // Around the axis in local space, like the engine's default Space.Self.
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Stored on its own, so changing it does not move localPosition or position, unlike Unity,
        /// where the anchored position and the local position move together.
        /// </summary>
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }

        // Size from the parent's rect and the anchors, plus sizeDelta; positioned around the pivot.
        public Rect rect
        {
            get
            {
                var parentRect = parent as RectTransform;
                var size = sizeDelta;
                if (parentRect != null)
                    size += Vector2.Scale(parentRect.rect.size, anchorMax - anchorMin);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                var offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                var offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            var rt = other as RectTransform;
            if (rt == null)
                return;
            anchorMin = rt.anchorMin;
            anchorMax = rt.anchorMax;
            pivot = rt.pivot;
            anchoredPosition = rt.anchoredPosition;
            sizeDelta = rt.sizeDelta;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 size => new Vector2(width, height);
    }
}
