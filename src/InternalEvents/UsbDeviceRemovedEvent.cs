using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Run.InternalEvents
{
    /// <summary>
    /// Event to inform the connection bar that a device was removed from a port.
    /// </summary>
    public class UsbDeviceRemovedEvent : EventAggregatorEventBase<UsbDeviceRemovedArgs>
    {
    }
}
