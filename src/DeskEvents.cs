/*
 * Delegates signaling changes to the desk set or to one desk's input controls.
 */
namespace SoftDesk
{
    public delegate void DesksChangedEvent(DeskHandler sender, SoftDeskForm desk);
    public delegate void DeskControlsChangedEvent(SoftDeskForm sender, org.dmxc.lumos.Kernel.Input.IInputChannel control);
}
