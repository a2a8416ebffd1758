/*
 * A named pressed flag: Press sets it and Release clears it; CnInputManager reports a name as
 * pressed while any of its buttons is.
 */
namespace CnControls
{
    public class VirtualButton
    {
        public string Name { get; private set; }

        public bool GetButton { get; private set; }

        public VirtualButton(string name)
        {
            Name = name;
        }

        public void Press()
        {
            GetButton = true;
        }

        public void Release()
        {
            GetButton = false;
        }
    }
}
