/*
 * Holds registries of virtual buttons and axes by name: on-screen controls write into them and
 * gameplay reads them, while touch queries go straight to Input. Controls register on enable and
 * unregister on disable. Add skips a control already listed under its name, so enabling it again
 * adds no second entry. A name nobody registered reads false or 0.
 */
namespace CnControls
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Touches, and the virtual buttons and axes that the on-screen controls register by name.
    /// Several controls may share a name: a button reads pressed if any of them is, an axis
    /// reads the first value that is not zero.
    /// </summary>
    public static class CnInputManager
    {
        private static readonly Dictionary<string, List<VirtualButton>> Buttons = new Dictionary<string, List<VirtualButton>>();
        private static readonly Dictionary<string, List<VirtualAxis>> Axes = new Dictionary<string, List<VirtualAxis>>();

        public static int TouchCount
        {
            get { return Input.touchCount; }
        }

        public static Touch GetTouch(int touchIndex)
        {
            return Input.GetTouch(touchIndex);
        }

        public static void RegisterVirtualButton(VirtualButton virtualButton)
        {
            Add(Buttons, virtualButton.Name, virtualButton);
        }

        public static void UnregisterVirtualButton(VirtualButton virtualButton)
        {
            Remove(Buttons, virtualButton.Name, virtualButton);
        }

        public static void RegisterVirtualAxis(VirtualAxis virtualAxis)
        {
            Add(Axes, virtualAxis.Name, virtualAxis);
        }

        public static void UnregisterVirtualAxis(VirtualAxis virtualAxis)
        {
            Remove(Axes, virtualAxis.Name, virtualAxis);
        }

        public static bool GetButton(string buttonName)
        {
            List<VirtualButton> list;
            // A button name reads true as soon as any button in its list is pressed.
            return Buttons.TryGetValue(buttonName, out list) && list.Exists(b => b.GetButton);
        }

        public static float GetAxis(string axisName)
        {
            List<VirtualAxis> list;
            if (!Axes.TryGetValue(axisName, out list)) return 0f;
            // The first non-zero value in registration order wins. If a joystick registered before
            // the Dpad reads 0.5 while the Dpad reads -1, the result is 0.5.
            var axis = list.Find(a => a.Value != 0f);
            return axis == null ? 0f : axis.Value;
        }

        private static void Add<T>(Dictionary<string, List<T>> registry, string name, T control)
        {
            List<T> list;
            if (!registry.TryGetValue(name, out list)) registry[name] = list = new List<T>();
            if (!list.Contains(control)) list.Add(control);
        }

        private static void Remove<T>(Dictionary<string, List<T>> registry, string name, T control)
        {
            List<T> list;
            // The list stays in place after removal, so an emptied name still reads false or 0.
            if (registry.TryGetValue(name, out list)) list.Remove(control);
        }
    }
}
