using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of TubeListViewModel, as the container maps it.
    /// </summary>
    public interface ITubeListView : IView
    {
    }
}
