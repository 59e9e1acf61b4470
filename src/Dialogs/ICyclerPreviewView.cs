using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of CyclerPreviewViewModel, as the container maps it.
    /// </summary>
    public interface ICyclerPreviewView : IView
    {
    }
}
