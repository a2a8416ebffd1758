/*
 * Feeds touch and mouse input to a sibling Dpad by filling one reused PointerEventData and calling
 * the Dpad's handlers directly. BaseInputHelper holds that shared cache, the parent Canvas camera
 * and a finger id slot. Awake must run before Update, because the cache and camera are created
 * there.
 */
namespace CnControls
{
    using UnityEngine;

    public class BaseInputHelper : MonoBehaviour
    {
        protected UnityEngine.EventSystems.PointerEventData PointerEventDataCache;
        protected Camera UiRootCamera;
        /// <summary>
        /// -1 means no pointer is tracked; TouchpadInputHelper uses 255 for the mouse.
        /// </summary>
        protected int LastFingerId = -1;

        protected virtual void Awake()
        {
            PointerEventDataCache = new UnityEngine.EventSystems.PointerEventData(FindObjectOfType<UnityEngine.EventSystems.EventSystem>());
            // Needs a Canvas in the parent chain.
            UiRootCamera = GetComponentInParent<Canvas>().worldCamera;
        }
    }

    public class DpadInputHelper : BaseInputHelper
    {
        private Dpad _linkedDpad;

        protected override void Awake()
        {
            base.Awake();
            _linkedDpad = GetComponent<Dpad>();
            // Seeds the Dpad camera, since events built here carry no press camera.
            _linkedDpad.CurrentEventCamera = UiRootCamera;
        }

        private void Update()
        {
            // At most one Began or Ended touch is handled per frame: the first one found returns,
            // skipping later touches and the mouse check.
            for (var i = 0; i < CnInputManager.TouchCount; i++)
            {
                var touch = CnInputManager.GetTouch(i);
                PointerEventDataCache.position = touch.position;
                PointerEventDataCache.pointerId = touch.fingerId;

                if (touch.phase == TouchPhase.Began)
                {
                    _linkedDpad.OnPointerDown(PointerEventDataCache);
                    return;
                }

                if (touch.phase == TouchPhase.Ended)
                {
                    _linkedDpad.OnPointerUp(PointerEventDataCache);
                    return;
                }
            }

            // Reached only when no touch began or ended this frame; the mouse is given pointer id
            // 255.
            PointerEventDataCache.position = Input.mousePosition;
            PointerEventDataCache.pointerId = 255;

            if (Input.GetMouseButtonDown(0))
            {
                _linkedDpad.OnPointerDown(PointerEventDataCache);
                return;
            }

            if (Input.GetMouseButtonUp(0))
            {
                _linkedDpad.OnPointerUp(PointerEventDataCache);
                return;
            }
        }
    }
}
