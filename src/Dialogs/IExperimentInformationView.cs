using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of ExperimentInformationViewModel, as the container maps it.
    /// </summary>
    public interface IExperimentInformationView : IView
    {
    }
}
