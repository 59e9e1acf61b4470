using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Run.Services.CyclerService.Acquisition.Events
{
    /// <summary>
    /// Event aggregator event that is triggered when data are acquired on the cycler.
    /// </summary>
    public class AcquisitionEvent : EventAggregatorEventBase<AcquisitionEventArgs>
    {
    }
}
