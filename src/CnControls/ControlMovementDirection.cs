using System;

namespace CnControls
{
    /// <summary>
    /// From which directions can this axis be controlled by a MobileController.
    /// </summary>
    [Flags]
    public enum ControlMovementDirection {
        /// <summary>
        /// Both equals 3; test for one direction with &amp;.
        /// </summary>
        Horizontal = 1 << 0,
        Vertical = 1 << 1,
        Both = Horizontal | Vertical
    }
}
