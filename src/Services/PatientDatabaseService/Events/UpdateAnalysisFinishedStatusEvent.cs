using Ralsatra.ApplicationFramework.Foundation.Events;

namespace Ident.Run.Services.PatientDatabaseService.Events
{
    /// <summary>
    /// Triggers the update of the Analysis FinishedStatus for a cycler.
    /// </summary>
    public class UpdateAnalysisFinishedStatusEvent : EventAggregatorEventBase<UpdateAnalysisFinishedStatusArgs>
    {
    }
}
