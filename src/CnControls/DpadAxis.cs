/*
 * Publishes one virtual axis under AxisName. Press sets it to AxisMultiplier and remembers the
 * pointer; TryRelease zeroes it only for that same pointer.
 */
namespace CnControls
{
    using UnityEngine;

    /// <summary>
    /// One side of a Dpad: while pressed, its axis reads AxisMultiplier; only the pointer that
    /// pressed it releases it.
    /// </summary>
    public class DpadAxis : MonoBehaviour
    {
        public string AxisName = "Horizontal";
        public float AxisMultiplier = 1f;

        public RectTransform RectTransform { get; private set; }

        private VirtualAxis _virtualAxis;
        private int _lastPointerId = -1;

        private void Awake()
        {
            RectTransform = GetComponent<RectTransform>();
        }

        private void OnEnable()
        {
            // The same instance is kept across disable and enable, so the duplicate check in
            // CnInputManager sees it again.
            _virtualAxis = _virtualAxis ?? new VirtualAxis(AxisName);
            CnInputManager.RegisterVirtualAxis(_virtualAxis);
        }

        private void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(_virtualAxis);
        }

        public void Press(Vector2 screenPoint, Camera eventCamera, int pointerId)
        {
            _virtualAxis.Value = AxisMultiplier;
            _lastPointerId = pointerId;
        }

        public void TryRelease(int pointerId)
        {
            // If pointer 3 pressed this side, TryRelease(4) leaves the value set.
            if (_lastPointerId != pointerId) return;
            _virtualAxis.Value = 0f;
            _lastPointerId = -1;
        }
    }
}
