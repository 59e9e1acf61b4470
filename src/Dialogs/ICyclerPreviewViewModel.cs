using System;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view model of the CyclerPreviewView, as the container maps it.
    /// </summary>
    public interface ICyclerPreviewViewModel : IViewModel, IDisposable
    {
    }
}
