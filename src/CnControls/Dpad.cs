/*
 * Routes pointer presses and releases to an array of DpadAxis entries. A press goes to each axis
 * whose rect contains the pointer, while a release is offered to every axis with the pointer id
 * through TryRelease.
 */
namespace CnControls
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class Dpad : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public DpadAxis[] DpadAxis;
        public Camera CurrentEventCamera { get; set; }

        private void Awake()
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Keeps the last known camera when the event carries no press camera, as with events
            // built by DpadInputHelper.
            CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
            foreach (var dpadAxis in DpadAxis)
            {
                if (RectTransformUtility.RectangleContainsScreenPoint(dpadAxis.RectTransform, eventData.position, CurrentEventCamera))
                {
                    dpadAxis.Press(eventData.position, CurrentEventCamera, eventData.pointerId);
                }
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            foreach (var dpadAxis in DpadAxis)
            {
                dpadAxis.TryRelease(eventData.pointerId);
            }
        }
    }
}
