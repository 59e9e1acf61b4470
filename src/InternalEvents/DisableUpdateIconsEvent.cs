using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Run.InternalEvents
{
    /// <summary>
    /// event fired when the update icons should be disabled
    /// </summary>
    public class DisableUpdateIconsEvent : EventAggregatorEventBase<DisableUpdateIconsArgs>
    {
    }
}
