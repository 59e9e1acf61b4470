using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of CyclerStatusPreviewViewModel, as the container maps it.
    /// </summary>
    public interface ICyclerStatusPreviewView : IView
    {
    }
}
