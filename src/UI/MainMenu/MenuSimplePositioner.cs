/*
 * Slides a UI panel in and out of view along one axis by shifting its RectTransform offsets. The
 * visible position is an offset of 0, and the hidden one is a whole canvas height or width away,
 * with the sign set by MoveAnimation. Show and Hide stop any running slide, set IsVisible and
 * start the Move coroutine, which steps toward the target each frame. ShowNow jumps straight
 * there. Start caches the canvas size once.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UI.MainMenu
{
    public class MenuSimplePositioner : MonoBehaviour
    {
        public enum MoveDirection
        {
            Down,
            Up,
            Left,
            Right
        }

        public MoveDirection MoveAnimation;

        float _height;
        float _width;

        RectTransform _rectTransform;
        float _target = 0;
        bool _isVisible;

        /// <summary>
        /// Starts with an empty handler so raising it needs no null check. It fires on every
        /// IsVisible assignment, even when the value does not change.
        /// </summary>
        public event Action Visible = () => { };

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            private set
            {
                _isVisible = value;
                Visible();
            }
        }

        public RectTransform MenuCanvasTransform;
        public float AnimTime;

        private void Start()
        {
            _rectTransform = transform as RectTransform;

            if (_rectTransform == null)
            {
                // Offsets only exist on a RectTransform, so the component refuses to run on a
                // plain Transform.
                throw new NullReferenceException(GetType().Name + " is designed to work with UI elements");
            }

            _width = MenuCanvasTransform.rect.width;
            _height = MenuCanvasTransform.rect.height;
        }

        public void Show()
        {
            StopAllCoroutines();

            IsVisible = true;
            StartCoroutine(Move());
        }

        /// <summary>
        /// Unlike Move, this reads _rectTransform at once, so it needs Start to have run first.
        /// </summary>
        public void ShowNow()
        {
            StopAllCoroutines();

            IsVisible = true;
            _target = 0;

            Vector2 targetOffset = GetTargetVector(_target);
            SetOffset(targetOffset);
        }

        public void Hide()
        {
            StopAllCoroutines();

            IsVisible = false;
            StartCoroutine(Move());
        }

        IEnumerator Move()
        {
            // Show or Hide can be called before Start has cached the RectTransform, so the slide
            // waits for it.
            while (_rectTransform == null)
            {
                yield return null;
            }
      
            // The target is worked out after the wait, so it follows the IsVisible value in force
            // when the slide actually begins.
            _target = GetTargetOffset();
            Vector2 targetOffset = GetTargetVector(_target);

            // Speed covers one full canvas size in AnimTime seconds, whatever distance remains: a
            // 1080-high canvas with AnimTime 0.5 moves at 2160 units per second.
            float speed = GetSpeed();

            while (!TargetReached())
            {
                // MoveTowards never overshoots, so offsetMin lands on the target within the
                // tolerance and the loop ends.
                Vector2 newtargetOffset = Vector2.MoveTowards(_rectTransform.offsetMin, targetOffset, speed * Time.deltaTime);
                SetOffset(newtargetOffset);
                yield return null;
            }
        }

        bool TargetReached()
        {
            switch (MoveAnimation)
            {
                case MoveDirection.Down:
                case MoveDirection.Up:
                    return Math.Abs(_rectTransform.offsetMin.y - _target) < 0.0001f;
                case MoveDirection.Left:
                case MoveDirection.Right:
                    return Math.Abs(_rectTransform.offsetMin.x - _target) < 0.0001f;
                default:
                    return true;
            }
        }

        float GetTargetOffset()
        {
            if (!IsVisible)
            {
                switch (MoveAnimation)
                {
                    case MoveDirection.Down:
                        return (_height);
                    case MoveDirection.Up:
                        return (-_height);
                    case MoveDirection.Left:
                        return (_width);
                    case MoveDirection.Right:
                        return (-_width);
                    default:
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Keeps the current offset on the axis that is not animated, so only one coordinate
        /// changes.
        /// </summary>
        Vector2 GetTargetVector(float target)
        {
            if (MoveAnimation == MoveDirection.Down ||
                MoveAnimation == MoveDirection.Up)
            {
                return new Vector2(_rectTransform.offsetMin.x, target);
            }

            if (MoveAnimation == MoveDirection.Left ||
                MoveAnimation == MoveDirection.Right)
            {
                return new Vector2(target, _rectTransform.offsetMin.y);
            }

            return new Vector2();
        }

        float GetSpeed()
        {
            if (MoveAnimation == MoveDirection.Down ||
                MoveAnimation == MoveDirection.Up)
            {
                return _height / AnimTime;
            }

            if (MoveAnimation == MoveDirection.Left ||
                MoveAnimation == MoveDirection.Right)
            {
                return _width / AnimTime;
            }

            return 0;
        }

        /// <summary>
        /// Giving offsetMin and offsetMax the same vector shifts the panel as a whole and keeps its
        /// size.
        /// </summary>
        void SetOffset(Vector2 newtargetOffset)
        {
            _rectTransform.offsetMin = newtargetOffset;
            _rectTransform.offsetMax = newtargetOffset;
        }
    }
}
