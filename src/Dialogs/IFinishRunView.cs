using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Run.Dialogs
{
    /// <summary>
    /// The view of FinishRunViewModel, as the container maps it.
    /// </summary>
    public interface IFinishRunView : IView
    {
    }
}
