/*
 * Reshapes joystick axis values after the base drag handling by passing each axis magnitude
 * through a curve and restoring its sign.
 */
namespace CnControls
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class SensitiveJoystick : SimpleJoystick
    {
        public AnimationCurve SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);

            var hAxis = HorizontalAxis.Value;
            var vAxis = VerticalAxis.Value;

            var hSign = Mathf.Sign(hAxis);
            var vSign = Mathf.Sign(vAxis);

            // For example, -0.5 gives sign -1 and evaluates the curve at 0.5; the default linear
            // curve returns -0.5.
            HorizontalAxis.Value = hSign * SensitivityCurve.Evaluate(hSign * hAxis);
            VerticalAxis.Value = vSign * SensitivityCurve.Evaluate(vSign * vAxis);
        }
    }
}
