/*
 * Turns raw touches and mouse input into down, drag and up calls on a sibling Touchpad, tracking
 * one pointer at a time in LastFingerId (-1 for none, 255 for the mouse). A touch starts tracking
 * only if it begins inside the touchpad rect while nothing is tracked; ends and moves are
 * forwarded only for the tracked finger. Each frame handles at most one event and returns, and the
 * mouse branch runs only when no touch matched.
 */
namespace CnControls
{
    using UnityEngine;

    public class TouchpadInputHelper : BaseInputHelper
    {
        private Touchpad _linkedTouchpad;
        private RectTransform _touchpadTouchRect;

        protected override void Awake()
        {
            base.Awake();

            _linkedTouchpad = GetComponent<Touchpad>();
            _linkedTouchpad.CurrentEventCamera = UiRootCamera;
            _touchpadTouchRect = _linkedTouchpad.GetComponent<RectTransform>();
        }

        public void Update()
        {
            for (var i = 0; i < CnInputManager.TouchCount; i++)
            {
                var touch = CnInputManager.GetTouch(i);
                PointerEventDataCache.position = touch.position;
                // pointerId is left unset; the tracked finger is kept in LastFingerId instead.
                PointerEventDataCache.delta = touch.deltaPosition;

                if (RectTransformUtility.RectangleContainsScreenPoint(_touchpadTouchRect, touch.position, UiRootCamera) && touch.phase == TouchPhase.Began && LastFingerId == -1)
                {
                    _linkedTouchpad.OnPointerDown(PointerEventDataCache);
                    LastFingerId = touch.fingerId;
                    return;
                }

                if (touch.phase == TouchPhase.Ended && touch.fingerId == LastFingerId)
                {
                    _linkedTouchpad.OnPointerUp(PointerEventDataCache);
                    LastFingerId = -1;
                    return;
                }

                if (touch.phase == TouchPhase.Moved && touch.fingerId == LastFingerId)
                {
                    _linkedTouchpad.OnDrag(PointerEventDataCache);
                    return;
                }
            }

            PointerEventDataCache.position = Input.mousePosition;
            // Mouse deltas come from the input axes scaled by 10, so an axis reading of 0.3
            // becomes 3.
            PointerEventDataCache.delta = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            PointerEventDataCache.delta *= 10;
            // Unlike the touch branch, a mouse press inside the rect starts tracking even if a
            // finger is already tracked.
            if (RectTransformUtility.RectangleContainsScreenPoint(_touchpadTouchRect, PointerEventDataCache.position, UiRootCamera) && Input.GetMouseButtonDown(0))
            {
                _linkedTouchpad.OnPointerDown(PointerEventDataCache);
                LastFingerId = 255;
                return;
            }

            if (Input.GetMouseButtonUp(0) && LastFingerId == 255)
            {
                _linkedTouchpad.OnPointerUp(PointerEventDataCache);
                LastFingerId = -1;
                return;
            }

            if (Input.GetMouseButton(0) && LastFingerId == 255)
            {
                // Drags with effectively zero movement are dropped, so a held but still mouse
                // sends no OnDrag.
                if (PointerEventDataCache.delta.sqrMagnitude > 0.000000001f)
                {
                    _linkedTouchpad.OnDrag(PointerEventDataCache);
                }
                return;
            }
        }
    }
}
