/*
 * Experiment summary view model, initialized with the shared cycler environment controller and
 * told whether a process runs.
 */
using System;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    public interface IExperimentSummaryViewModel : IViewModel, IDisposable
    {
        void Initialize(ICyclerEnvironmentController controller);

        bool IsProcessRunning { get; set; }
    }
}
