/*
 * Turns a finger's drag into two axis values. OnPointerDown stores the origin. OnDrag clamps the
 * offset to MovementRange and divides it by that range. OnPointerUp, and OnDisable through it,
 * zero both axes.
 */
namespace CnControls
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// The finger's offset from where it went down, up to MovementRange pixels, gives axis values
    /// from -1 to 1 on the axes that JoystickMoveAxis allows.
    /// </summary>
    public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public float MovementRange = 50f;
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";
        public ControlMovementDirection JoystickMoveAxis = ControlMovementDirection.Both;

        protected VirtualAxis HorizontalAxis;
        protected VirtualAxis VerticalAxis;

        private Vector2 _origin;

        private void OnEnable()
        {
            HorizontalAxis = HorizontalAxis ?? new VirtualAxis(HorizontalAxisName);
            VerticalAxis = VerticalAxis ?? new VirtualAxis(VerticalAxisName);
            CnInputManager.RegisterVirtualAxis(HorizontalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        private void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(HorizontalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
            // The argument is unused, so null only triggers the reset.
            OnPointerUp(null);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _origin = eventData.position;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            var offset = eventData.position - _origin;
            var length = (float)System.Math.Sqrt(offset.sqrMagnitude);
            // Scaling keeps the direction: an offset of (60,80) is 100 long, so with a range of 50
            // it becomes (30,40) and the axes read 0.6 and 0.8.
            if (length > MovementRange) offset = offset * (MovementRange / length);
            // JoystickMoveAxis is tested as flags; an axis it leaves out stays 0.
            HorizontalAxis.Value = (JoystickMoveAxis & ControlMovementDirection.Horizontal) != 0 ? offset.x / MovementRange : 0f;
            VerticalAxis.Value = (JoystickMoveAxis & ControlMovementDirection.Vertical) != 0 ? offset.y / MovementRange : 0f;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            HorizontalAxis.Value = 0f;
            VerticalAxis.Value = 0f;
        }
    }
}
