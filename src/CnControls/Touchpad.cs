/*
 * Publishes drag deltas in pixels on two axes. OnPointerDown arms dragging, OnDrag copies the
 * delta while armed, and OnPointerUp disarms and clears both values.
 */
namespace CnControls
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// A drag gives its pixel delta on the two axes for one frame: each Update clears them before
    /// the input helper on the same object sends the next drag.
    /// </summary>
    public class Touchpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public string HorizontalAxisName = "Mouse X";
        public string VerticalAxisName = "Mouse Y";

        public Camera CurrentEventCamera { get; set; }

        private VirtualAxis _horizontalAxis;
        private VirtualAxis _verticalAxis;
        private bool _isDragging;

        private void OnEnable()
        {
            _horizontalAxis = _horizontalAxis ?? new VirtualAxis(HorizontalAxisName);
            _verticalAxis = _verticalAxis ?? new VirtualAxis(VerticalAxisName);
            CnInputManager.RegisterVirtualAxis(_horizontalAxis);
            CnInputManager.RegisterVirtualAxis(_verticalAxis);
        }

        private void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(_horizontalAxis);
            CnInputManager.UnregisterVirtualAxis(_verticalAxis);
            OnPointerUp(null);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _isDragging = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            // A drag with no prior pointer down is ignored.
            if (!_isDragging) return;
            _horizontalAxis.Value = eventData.delta.x;
            _verticalAxis.Value = eventData.delta.y;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _isDragging = false;
            _horizontalAxis.Value = 0f;
            _verticalAxis.Value = 0f;
        }

        private void Update()
        {
            // A finger held still sends no drag, so after the next Update the axes read 0.
            _horizontalAxis.Value = 0f;
            _verticalAxis.Value = 0f;
        }
    }
}
