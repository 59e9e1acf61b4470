/*
 * Finish-run dialog contract: initialize it with the controller and an approval-in-progress flag,
 * then call ShowDialog to get the user's WPF message box result.
 */
using System;
using System.Windows;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    public interface IFinishRunViewModel : IViewModel, IDisposable
    {
        MessageBoxResult ShowDialog();
        void Initialize(ICyclerEnvironmentController controller, bool isApprovalInProgress);
    }
}
