/*
 * A named float that a control writes and CnInputManager reads by that name.
 */
namespace CnControls
{
    public class VirtualAxis
    {
        public string Name { get; private set; }

        public float Value { get; set; }

        public VirtualAxis(string name)
        {
            Name = name;
        }
    }
}
