using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of ExperimentSummaryViewModel, as the container maps it.
    /// </summary>
    public interface IExperimentSummaryView : IView
    {
    }
}
