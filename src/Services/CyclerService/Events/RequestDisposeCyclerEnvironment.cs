using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Run.Services.CyclerService.Events
{
    /// <summary>
    /// Event occours when the cycler environment should be destroyed.
    /// </summary>
    public class RequestDisposeCyclerEnvironment : EventAggregatorEventBase<RequestDisposeCyclerEnvironmentArgument>
    {
    }
}
