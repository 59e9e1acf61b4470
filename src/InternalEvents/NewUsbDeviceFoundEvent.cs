using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Run.InternalEvents
{
    /// <summary>
    /// Event to inform the connection bar about a device connected via USB
    /// </summary>
    public class NewUsbDeviceFoundEvent : EventAggregatorEventBase<NewUsbDeviceFoundArgs>
    {
    }
}
