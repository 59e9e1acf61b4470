using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Run.InternalEvents
{
    /// <summary>
    /// event fired when Cycler Verification is finished
    /// </summary>
    public class CyclerVerificationChangedEvent : EventAggregatorEventBase<CyclerVerificationChangedArgs>
    {
    }
}
