/*
 * Drives a named VirtualButton from UI pointer events and from the public PointerEnter and
 * PointerOff methods. The button is registered with CnInputManager only while the component is
 * enabled.
 */
namespace CnControls
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class SimpleButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
    {
        private VirtualButton _virtualButton;

        //registering virtual button
        public string ButtonName = "Jump";

        private void OnEnable()
        {
            // The button is created once and reused on later enables, so changing ButtonName after
            // the first enable has no effect.
            _virtualButton = _virtualButton ?? new VirtualButton(ButtonName);
            CnInputManager.RegisterVirtualButton(_virtualButton);
        }

        private void OnDisable()
        {
            CnInputManager.UnregisterVirtualButton(_virtualButton);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _virtualButton.Release();
        }

        public void PointerEnter()
        {
            _virtualButton.Press();
        }

        public void PointerOff()
        {
            _virtualButton.Release();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _virtualButton.Press();
        }
    }
}
